/*
 * Kinds of content asset, with unknown as the zero default.
 */
namespace BRANELOR.Domain
{
    public enum AssetType
    {
        unknown = 0,
        browser = 1,
        image = 2,
        flash = 3,
        video = 4,
        audio = 5
    }
}
