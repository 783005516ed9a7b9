/*
 * A read-only item contract exposing an id, image number, thumbnail name, name, short and full
 * explanations, and a sale coin value.
 */
namespace Obtero.Models.Data
{
    public interface CutieItemEntity
    {
        int GetItemId();

        int GetImageNumber();

        string GetItemThumbName();

        string GetName();

        string GetShortExplanation();

        string GetExplanation();

        int GetSaleCoin();
    }
}
