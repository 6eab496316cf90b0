/*
 * Holds a token validity time defaulting to 420; FillFrom copies it from another instance.
 */
namespace muitine.server.Shared.Services.CloudHasp
{
    public class ILICParameters
    {
        public void FillFrom(ILICParameters other)
        {
            TokenValidityTime = other.TokenValidityTime;
        }

        public int TokenValidityTime { get; set; } = 420;
    }
}
