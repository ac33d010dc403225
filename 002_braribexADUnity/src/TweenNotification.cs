/// <summary>
/// Defines the signature of notifications raised by tweens
/// </summary>
/// <param name="sender">The tween raising the notification</param>
[dfEventCategory( "Animation Events" )]
public delegate void TweenNotification( dfTweenPlayableBase sender );
