/// <summary>
/// The wheel list of the selected car (type wheel).
/// </summary>
public class WheelItemControl : CarItemsControlBase
{
}
