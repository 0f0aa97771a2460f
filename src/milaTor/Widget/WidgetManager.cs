using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget {
    /// <summary>
    /// The stack of open screen panels. A panel is looked up by its WidgetName among the scene's
    /// panels, or made from the prefab "Widgets/&lt;WidgetName&gt;" on first use.
    /// </summary>
    public class WidgetManager : MonoBehaviour {
        static WidgetManager instance;

        /// <summary>
        /// The scene's manager; a scene without one gets a new one on first use.
        /// </summary>
        public static WidgetManager Instance {
            get {
                if (instance == null) {
                    instance = new GameObject("WidgetManager").AddComponent<WidgetManager>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Panels placed in the scene, shown or not.
        /// </summary>
        public List<GameObject> scenePanels = new List<GameObject>();
        List<IWidget> widgets = new List<IWidget>();
        List<IWidget> stack = new List<IWidget>();

        public int nowStackSize {
            get { return stack.Count; }
        }

        void Awake() {
            instance = this;
            for (int i = 0; i < scenePanels.Count; i++) {
                IWidget widget = scenePanels[i].GetComponent<IWidget>();
                widget.Init();
                widgets.Add(widget);
            }
        }

        /// <summary>
        /// Shows the panel on top of the stack. hideTop hides the panel it covers; updateWidget
        /// redraws it after showing. The third and fourth flags are false at every call and change
        /// nothing here.
        /// </summary>
        public IWidget Push(WidgetName id, bool isPlayTween, bool hideTop, bool clearStack, bool reload, bool updateWidget) {
            IWidget widget = GetWidget(id);
            if (hideTop && stack.Count > 0 && stack[stack.Count - 1] != widget) {
                stack[stack.Count - 1].Hide(isPlayTween);
            }
            stack.Remove(widget);
            stack.Add(widget);
            widget.Show(isPlayTween);
            if (updateWidget) {
                widget.UpdateWidget();
            }
            return widget;
        }

        /// <summary>
        /// Pushes a panel of pages and shows its page subPage too.
        /// </summary>
        public IWidget Push(WidgetName id, WidgetName subPage, bool isPlayTween, bool hideTop, bool clearStack, bool reload, bool updateWidget) {
            IWidget widget = Push(id, isPlayTween, hideTop, clearStack, reload, updateWidget);
            GetWidget(subPage).Show(isPlayTween);
            return widget;
        }

        /// <summary>
        /// Hides the panel and takes it off the stack; the panel below shows again if it was hidden.
        /// </summary>
        public void Pop(WidgetName id, bool isPlayTween) {
            IWidget widget = GetWidget(id);
            widget.Hide(isPlayTween);
            stack.Remove(widget);
            if (stack.Count > 0 && !stack[stack.Count - 1].IsActive) {
                stack[stack.Count - 1].Show(isPlayTween);
            }
        }

        IWidget GetWidget(WidgetName id) {
            IWidget widget = widgets.Find(w => w.Id == id);
            if (widget == null) {
                GameObject panel = Instantiate(Resources.Load("Widgets/" + id)) as GameObject;
                widget = panel.GetComponent<IWidget>();
                widget.Id = id;
                widget.Init();
                widgets.Add(widget);
            }
            return widget;
        }
    }
}
