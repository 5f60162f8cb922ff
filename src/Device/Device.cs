/*
 * Process-wide singleton holding the shared Authentication that computes request hashes.
 */
namespace Skeleton.Mobile.Framework.Device
{
    public class Device
    {
        public static Device Instance { get; } = new Device();

        public Authentication Authentication { get; } = new Authentication();
    }
}
