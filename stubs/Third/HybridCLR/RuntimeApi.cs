// Stand-in of HybridCLR's RuntimeApi. Under .NET every assembly already carries its metadata, so
// supplementing an AOT assembly's metadata has nothing to do: a missing image is refused, any
// other is taken as it is.
namespace HybridCLR
{
    public enum HomologousImageMode
    {
        Consistent,
        SuperSet,
    }

    public enum LoadImageErrorCode
    {
        OK = 0,
        BAD_IMAGE_FORMAT,
        NOT_IMPLEMENT,
        AOT_ASSEMBLY_NOT_FIND,
        HOMOLOGOUS_ONLY_SUPPORT_AOT_ASSEMBLY,
        HOMOLOGOUS_ASSEMBLY_HAS_LOADED,
        INVALID_HOMOLOGOUS_MODE,
    }

    public static class RuntimeApi
    {
        public static LoadImageErrorCode LoadMetadataForAOTAssembly(byte[] dllBytes, HomologousImageMode mode)
        {
            if (dllBytes == null || dllBytes.Length == 0)
                return LoadImageErrorCode.AOT_ASSEMBLY_NOT_FIND;
            return LoadImageErrorCode.OK;
        }
    }
}
