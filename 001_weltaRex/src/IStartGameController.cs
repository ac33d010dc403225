/*
 * Start-game control; LoadingController switches these on once loading finishes while an ad plays.
 */
namespace weltaRex
{
    public interface IStartGameController
    {
        void SetActive(bool isActive);
        void OnStartGame();
    }
}
