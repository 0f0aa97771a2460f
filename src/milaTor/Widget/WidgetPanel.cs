using UnityEngine;

namespace milaTor.Widget {
    /// <summary>
    /// A screen panel that WidgetManager pushes and pops by its Id. It shows and hides through the
    /// UITween on its object when it has one, else by switching the object on and off.
    /// </summary>
    public class WidgetPanel : MonoBehaviour, IWidget {
        [SerializeField]
        WidgetName id;
        [SerializeField]
        bool isPoolOnLoad;
        bool isActive;

        public WidgetName Id { set { id = value; } get { return id; } }
        public bool IsActive { set { isActive = value; } get { return isActive; } }
        public bool IsPoolOnLoad { set { isPoolOnLoad = value; } get { return isPoolOnLoad; } }

        public virtual void Init() {
            isActive = gameObject.activeSelf;
        }

        public virtual void Show(bool IsPlayTween = true) {
            isActive = true;
            gameObject.SetActive(true);
            UITween tween = GetComponent<UITween>();
            if (tween != null) {
                UITween.ToggleToState(true, true, !IsPlayTween, tween);
            }
        }

        public virtual void Hide(bool IsPlayTween = true) {
            isActive = false;
            UITween tween = GetComponent<UITween>();
            if (tween == null) {
                gameObject.SetActive(false);
            } else {
                UITween.ToggleToState(false, true, !IsPlayTween, tween);
            }
        }

        /// <summary>
        /// Called after each push; a panel that shows live data overrides it to redraw.
        /// </summary>
        public virtual void UpdateWidget() {
        }

        public virtual void DestroyWidget() {
            Destroy(gameObject);
        }
    }
}
