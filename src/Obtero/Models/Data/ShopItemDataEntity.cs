/*
 * A shop item contract that also takes on the sorting contracts. It keeps the shop item id apart
 * from the item id, exposes price, amount and flags for gold, multi-item, game-item and event, and
 * offers accessors for master, regular and game item data.
 */
namespace Obtero.Models.Data
{
    public interface ShopItemDataEntity : SortItemDataEntity, SortOrderEntity
    {
        int GetShopItemId();

        int GetId();

        int GetImageNumber();

        ItemBase.ItemType GetItemType();

        ItemData.Category GetCategory();

        string GetName();

        int GetPrice();

        bool IsGold();

        bool IsMultiItem();

        bool IsGameItem();

        ItemIcon.Type GetItemIconType();

        int GetAmount();

        string GetShortExplanation();

        string GetExplanation();

        ItemBase GetItemMasterData();

        ItemData GetItem();

        GameItemData GetGameItem();

        string GetItemThumbName();

        bool IsEvent();
    }
}
