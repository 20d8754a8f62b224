/*
 * Declares an empty response type with no members, so deserializing into it keeps no data.
 */
namespace QuavaLia.Service.Response
{
    public class RaldanorKmsApiResponse
    {
    }
}
