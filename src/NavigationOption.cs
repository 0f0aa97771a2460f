/// <summary>
/// What a navigation shows: the arrow toward the next road point, the path along the roads, or both.
/// </summary>
[System.Flags]
public enum NavigationOption
{
    Arrow = 1,
    Path = 2,
    Both = 3
}
