/*
 * Skip control that can be switched on or off and receives a skip.
 */
namespace weltaRex
{
    public interface ISkipADController
    {
        void SetActive(bool isActive);
        void OnSkipAD();
    }
}
