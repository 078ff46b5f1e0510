/*
 * Receives pointer click, down and up events on this object and passes each one to every HexMB in
 * the matching list, in list order; an empty list makes that event do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rendania.View
{
    /// <summary>
    /// Handling pointer down is also what lets Unity send pointer up here, since up events go only
    /// to the object that handled the down event.
    /// </summary>
    public class InputDistributor : MonoBehaviour, IPointerClickHandler, IPointerDownHandler,
        IPointerUpHandler
    {
        public List<HexMB>  pointerClick;
        public List<HexMB>  pointerDown;
        public List<HexMB>  pointerUp;

        public void OnPointerClick(PointerEventData eventData)
        {
            for (int i = 0; i < pointerClick.Count; i++)
                pointerClick[i].OnPointerClicked(eventData);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            for (int i = 0; i < pointerDown.Count; i++)
                pointerDown[i].OnPointerDown(eventData);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            for (int i = 0; i < pointerUp.Count; i++)
                pointerUp[i].OnPointerUp(eventData);
        }
    }
}
