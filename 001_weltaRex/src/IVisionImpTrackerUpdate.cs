/*
 * Receives whether a tracked object currently counts as seen.
 */
namespace weltaRex
{
    public interface IVisionImpTrackerUpdate
    {
        void OnVisionValid(bool bValid);
    }
}
