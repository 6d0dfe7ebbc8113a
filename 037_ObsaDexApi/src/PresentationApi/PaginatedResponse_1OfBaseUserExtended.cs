/*
 * PaginatedResponse_1OfBaseUserExtended declares no members, so its instances carry no data.
 */
namespace ObsaDex.Api.PresentationApi
{
    public class PaginatedResponse_1OfBaseUserExtended
    {
    }
}
