/*
 * An empty AbleCard body that GET /ablecard returns in its envelope.
 */
namespace PelvoLin.Api.Dto.AbleCard
{
    public class AbleCardDto
    {
    }
}
