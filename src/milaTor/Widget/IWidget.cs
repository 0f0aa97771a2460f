/*
 * Contract for a UI widget identified by a WidgetName, with calls to initialize, show, hide,
 * refresh and destroy it.
 */
using UnityEngine.Serialization;
using UnityEngine;

namespace milaTor.Widget {
    public interface IWidget {

        WidgetName Id { set; get; }
        bool IsActive { set; get; }
        bool IsPoolOnLoad { set; get; }

        void Init();
        /// <summary>
        /// IsPlayTween defaults to true for both Show and Hide, so a call with no argument passes
        /// true.
        /// </summary>
        void Show(bool IsPlayTween = true);
        void Hide(bool IsPlayTween = true);
        void UpdateWidget();
        void DestroyWidget();
    }
}
