namespace Skeleton.Mobile.Framework.Data.Configuration
{
    /// <summary>
    /// Subclassed by the app to hand the framework its web service settings.
    /// </summary>
    public abstract class AbsConfigurationFactory
    {
        public abstract WebServiceConfiguration NotificationServiceConfiguration { get; }
    }
}
