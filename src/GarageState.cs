/// <summary>
/// The garage screens: the vehicle overview, the custom menu and its three custom pages. Kept in
/// this order, since scene lists store the values.
/// </summary>
public enum GarageState
{
    Overview,
    CustomMenu,
    PaintCustom,
    WheelCustom,
    UpgradeCustom,
}
