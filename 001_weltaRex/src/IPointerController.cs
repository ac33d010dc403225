/*
 * Something that can be shown or hidden; LoadingControllerBase keeps a list of these.
 */
namespace weltaRex
{
    public interface IPointerController
    {
        void Show();
        void Hide();
    }
}
