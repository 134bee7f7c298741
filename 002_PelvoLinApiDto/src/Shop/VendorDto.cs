/*
 * Declares no members, so System.Text.Json writes it as an empty object.
 */
namespace PelvoLin.Api.Dto.Shop
{
    public class VendorDto
    {
    }
}
