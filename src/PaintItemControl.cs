/// <summary>
/// The paint list of the selected car (type paint).
/// </summary>
public class PaintItemControl : CarItemsControlBase
{
}
