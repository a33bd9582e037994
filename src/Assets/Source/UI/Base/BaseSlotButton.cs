/*
 * Base for selectable slot buttons. Subclasses store data in selectionData or selectionDatas when
 * initialized and override sendSelectionData to act on it when the button is clicked. Press and
 * release handlers shift the button by pressedOffset.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

namespace Assets.Source.UI.Base {
    public class BaseSlotButton : MonoBehaviour, IEventSystemHandler, IPointerClickHandler {
        public Action clickAction;

        public Vector2 pressedOffset = new Vector2(0, -3.000f);

        protected object selectionData;
        protected object[] selectionDatas;

        public virtual void initializeButton(object initData) { }

        public virtual void initializeButton(object[] initDatas) { }

        protected virtual void sendSelectionData(object param) { }

        protected virtual void sendSelectionData(object[] args) { }

        public void OnPointerClick(PointerEventData eventData) {
            // Both overloads run on every click, so a subclass that overrides only one still gets
            // its data. The other overload receives whichever field was left unfilled, possibly
            // null.
            sendSelectionData(selectionData);
            sendSelectionData(selectionDatas);
        }

        public void OnPointerDown(PointerEventData eventData) {
            // Down adds and up subtracts the same offset, so a matched pair returns the button to
            // where it started. The default offset moves it 3 units down while held.
            this.transform.position += (Vector3)pressedOffset;
        }

        public void OnPointerUp(PointerEventData eventData) {
            this.transform.position -= (Vector3)pressedOffset;
        }
    }
}
