/*
 * Settings shared across scenes. m_ControllerConnected tells whether the headset controller is
 * taken as connected; it starts false, so the first csInputManager.Connected runs.
 */
public class csGameSettings
{
	public static bool m_ControllerConnected = false;
}
