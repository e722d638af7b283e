/*
 * Declares four empty response classes that hold no fields or methods.
 */
namespace SpaceKillProto.Http
{
    public class ContributionResponse
    {
    }

    public class GetBaseInfoResponse
    {
    }

    public class GetBlackListResponse
    {
    }

    public class RunGameCheckResponse
    {
    }
}
