/*
 * Refillable settings: CopyFrom copies from a T, and LoadFromConfiguration reloads from
 * configuration.
 */
namespace MIMENIX.Interfaces
{
    public interface IMutable<T> 
    {
        string XMLNode
        {
            set;
        }
        void CopyFrom(T p_oDerivedInterface);
        void LoadFromConfiguration();
    }
}
