/*
 * Contract for branding configuration: Data exposes a BrandingConfigurationData, Load returns one
 * and Save takes one to store.
 */
namespace AutomationManager.Common.Branding.Abstractions
{
    public interface IBrandingConfiguration
    {
        BrandingConfigurationData Data { get; }

        BrandingConfigurationData Load();

        void Save(BrandingConfigurationData data);
    }
}
