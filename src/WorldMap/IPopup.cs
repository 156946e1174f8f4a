/*
 * Contract for popups that can be opened, closed or toggled.
 */
namespace WorldMap
{
    public interface IPopup
    {
        void Open();

        void Close();

        void Toggle();
    }
}
