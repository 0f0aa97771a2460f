// Stand-in for CnControls' VirtualAxis: a named input axis that a touch control writes.
namespace CnControls
{
    public class VirtualAxis
    {
        public string Name;
        public float Value;

        public VirtualAxis(string name)
        {
            Name = name;
        }
    }
}
