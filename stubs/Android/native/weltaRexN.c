/* Stand-in for the native render plugin weltaRexN (MediaPlayerCtrlMT's [DllImport("weltaRexN")]
   GetRenderEventFunc): it hands out a render-event callback that does nothing, since no video is drawn here. */
static void OnRenderEvent(int eventID)
{
	(void)eventID;
}

void *GetRenderEventFunc(void)
{
	return (void *)OnRenderEvent;
}
