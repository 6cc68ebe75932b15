/*
 * Event-system handler contract for components that refresh their localized UI.
 */
using UnityEngine.EventSystems;

namespace AutoLocalization
{
    public interface LocalizerInterface : IEventSystemHandler
    {
        void UpdateUI();
    }
}
