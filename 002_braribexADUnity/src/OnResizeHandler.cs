/// <summary>
/// Defines the signature of callbacks notified when the screen is resized
/// </summary>
/// <param name="screenWidth">The new screen width</param>
/// <param name="screenHeight">The new screen height</param>
public delegate void OnResizeHandler( int screenWidth, int screenHeight );
