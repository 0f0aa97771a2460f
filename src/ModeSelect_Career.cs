/*
 * Career mode button that inherits every behavior unchanged from ModeSelectBaseButton.
 */
using UnityEngine;

public class ModeSelect_Career : ModeSelectBaseButton {
}
