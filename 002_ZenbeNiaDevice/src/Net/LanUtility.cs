/*
 * Empty class with only a public parameterless constructor and no state.
 */
namespace ZenbeNia.Device.Net
{
    public class LanUtility
    {
        public LanUtility()
        {
        }
    }
}
