using System;
using System.Collections.Generic;
using System.Linq;
using Obtero;
using Obtero.Models.Data;
using UnityEngine;
using Xunit;

public class RulesTests
{
    private class Item : SortItemDataEntity, SortOrderEntity, SortPriorityEntity, TermEntity, UserEquipmentSetEntity
    {
        public long id;
        public int price;
        public string name = "";
        public DateTime date;
        public int? sortOrder { get; set; }
        public int? sortPriority { get; set; }
        public DateTime startAt { get; set; }
        public DateTime endAt { get; set; }
        public int setNumber { get; set; }
        public bool isEquipped { get; set; }

        public long GetSortUniqueId() { return id; }
        public int GetSortPrice() { return price; }
        public string GetSortName() { return name; }
        public int GetSortPower() { return 0; }
        public int GetSortMeet() { return 0; }
        public int GetSortRun() { return 0; }
        public int GetSortFielding() { return 0; }
        public int GetSortVelocity() { return 0; }
        public int GetSortControl() { return 0; }
        public int GetSortBreakingBall() { return 0; }
        public int GetSortAmount() { return 0; }
        public int GetSortGrade() { return 0; }
        public DateTime GetSortDate() { return date; }
        public int GetSortExperiencePoint() { return 0; }
        public int GetSortSkillNormal() { return 0; }
        public int GetSortSkillActive() { return 0; }
    }

    [Fact]
    public void SortTypesPickTheirKeyAndOrder()
    {
        var a = new Item { id = 2, price = 100, name = "b", date = new DateTime(2020, 1, 2) };
        var b = new Item { id = 1, price = 300, name = "a", date = new DateTime(2020, 1, 1) };

        Assert.True(Obtero.Const.SortType.Price.GetSortDelegate()(a, b, Obtero.Const.SortOrder.Ascending) < 0);
        Assert.True(Obtero.Const.SortType.Price.GetSortDelegate()(a, b, Obtero.Const.SortOrder.Descending) > 0);
        Assert.True(Obtero.Const.SortType.Name.GetSortDelegate()(a, b, Obtero.Const.SortOrder.Ascending) > 0);
        Assert.True(Obtero.Const.SortType.GetDate.GetSortDelegate()(a, b, Obtero.Const.SortOrder.Descending) < 0);
        // Kind has no item comparer: every pair is equal.
        Assert.Equal(0, Obtero.Const.SortType.Kind.GetSortDelegate()(a, b, Obtero.Const.SortOrder.Ascending));
        // The tie-breaker is ascending by id whatever the order.
        Assert.True(SortExt.SortUniqueId(a, b) > 0);

        Assert.Equal(Obtero.Const.SortOrder.Ascending, Obtero.Const.SortType.Name.GetDefault());
        Assert.Equal(Obtero.Const.SortOrder.Descending, Obtero.Const.SortType.Price.GetDefault());
        Assert.Equal(Obtero.Const.SortOrder.Ascending, Obtero.Const.SortOrder.Descending.GetReverseOrder());
        Assert.Equal(Obtero.Const.SortOrder.Descending, ((Obtero.Const.SortOrder)7).GetReverseOrder());
        Assert.Equal("up", Obtero.Const.SortOrder.Ascending.GetSortOrderSpritePartName());
        Assert.Equal("down", Obtero.Const.SortOrder.Descending.GetSortOrderSpritePartName());
        Assert.Null(((Obtero.Const.SortOrder)7).GetSortOrderSpritePartName());
    }

    [Fact]
    public void CutieItemsSortByAbilityWithEffectiveItemsFirst()
    {
        var none = new UserCutieGrowthItemData { havingAmount = 5, master = new CutieGrowthItemData { name = "c", charm = 0, waitSeconds = 10 } };
        var small = new UserCutieGrowthItemData { havingAmount = 1, master = new CutieGrowthItemData { name = "a", charm = 2, waitSeconds = 30 } };
        var big = new UserCutieGrowthItemData { havingAmount = 3, master = new CutieGrowthItemData { name = "b", charm = 9, waitSeconds = 20 } };
        var list = new List<UserCutieGrowthItemData> { none, small, big };

        var charm = Obtero.Const.SortType.Charm.GetCutieGrowthSortDelegate();
        list.Sort((x, y) => charm(x, y, Obtero.Const.SortOrder.Ascending));
        Assert.Equal(new[] { small, big, none }, list);
        list.Sort((x, y) => charm(x, y, Obtero.Const.SortOrder.Descending));
        Assert.Equal(new[] { big, small, none }, list);

        var wait = Obtero.Const.SortType.WaitTime.GetCutieGrowthSortDelegate();
        list.Sort((x, y) => wait(x, y, Obtero.Const.SortOrder.Ascending));
        Assert.Equal(new[] { none, big, small }, list);

        // An unknown type falls back to name; a missing master sorts as an empty name.
        var noMaster = new UserCutieGrowthItemData { havingAmount = 0 };
        list.Add(noMaster);
        var fallback = Obtero.Const.SortType.Price.GetCutieGrowthSortDelegate();
        list.Sort((x, y) => fallback(x, y, Obtero.Const.SortOrder.Ascending));
        Assert.Equal(new[] { noMaster, small, big, none }, list);

        var cures = new List<UserCutieCureItemData>
        {
            new UserCutieCureItemData { havingAmount = 1, master = new CutieCureItemData { name = "x" } },
            new UserCutieCureItemData { havingAmount = 4, master = new CutieCureItemData { name = "y" } },
        };
        var amount = Obtero.Const.SortType.Amount.GetCutieCureSortDelegate();
        cures.Sort((x, y) => amount(x, y, Obtero.Const.SortOrder.Descending));
        Assert.Equal(4, cures[0].havingAmount);
    }

    [Fact]
    public void OrderAndPriorityTreatMissingValuesAsZero()
    {
        var two = new Item { sortOrder = 2, sortPriority = 2 };
        var missing = new Item();
        var minus = new Item { sortOrder = -1, sortPriority = -1 };

        var byOrder = new List<Item> { two, missing, minus };
        byOrder.ExecuteSortByOrder();
        Assert.Equal(new[] { minus, missing, two }, byOrder);
        Assert.Equal(0, ((SortOrderEntity)null).GetSortOrder());

        var byPriority = new List<Item> { minus, missing, two };
        byPriority.ExecuteSortByPriority();
        Assert.Equal(new[] { two, missing, minus }, byPriority);

        // The shop's kind order is the sort order value.
        Assert.Equal(0, Obtero.Const.SortType.Name.GetShopSortDelegate()(null, null, Obtero.Const.SortOrder.Ascending));
    }

    [Fact]
    public void EquipmentSetsAreSortedAndOneIsEquipped()
    {
        var sets = new List<Item> { new Item { setNumber = 3 }, new Item { setNumber = 1, isEquipped = true }, new Item { setNumber = 2 } };
        sets.SortEquipmentSetList();
        Assert.Equal(new[] { 1, 2, 3 }, sets.Select(s => s.setNumber));

        sets.UpdateEquippedSet(3);
        Assert.Equal(new[] { false, false, true }, sets.Select(s => s.isEquipped));
        Assert.Same(sets[2], sets.GetEquippedSet());
        Assert.Same(sets[1], sets.GetEquipmentSet(2));
        Assert.Null(sets.GetEquipmentSet(9));

        sets.UpdateEquippedSet(9);
        Assert.Null(sets.GetEquippedSet());
    }

    [Fact]
    public void TermsAreOpenBetweenInclusiveBoundsAndMinValueIsUnbounded()
    {
        DateTime now = DateTime.Now;
        Assert.True(new Item { startAt = now.AddDays(-1), endAt = now.AddDays(1) }.IsOpen());
        Assert.True(new Item { startAt = DateTime.MinValue, endAt = DateTime.MinValue }.IsOpen());
        Assert.True(new Item { startAt = now.AddDays(-1), endAt = DateTime.MinValue }.IsOpen());
        Assert.False(new Item { startAt = now.AddDays(1), endAt = DateTime.MinValue }.IsOpen());
        Assert.False(new Item { startAt = DateTime.MinValue, endAt = now.AddSeconds(-1) }.IsOpen());
    }

    [Fact]
    public void HexTextBecomesAColour()
    {
        Assert.Equal(new Color(1f, 0f, 0f, 1f), "#ff0000".ToColor());
        Assert.Equal(new Color(0f, 1f, 0f, 0f), "00ff0000".ToColor());
        Assert.Equal(Color.white, "nonsense".ToColor());
        Assert.Equal(Color.white, ((string)null).ToColor());
    }

    [Fact]
    public void VectorsTurnTowardATargetAndFloorDecimals()
    {
        // Forward up, target to the right: atan2 0 minus 90 degrees.
        Quaternion turn = Vector3.zero.LookAt2D(new Vector3(5f, 0f, 0f), Vector2.up);
        Assert.Equal(270f, turn.eulerAngles.z, 3);
        // Forward right, target above: 90 degrees.
        Assert.Equal(90f, Vector3.zero.LookAt2D(new Vector3(0f, 2f, 0f), Vector2.right).eulerAngles.z, 3);

        Vector3 floored = new Vector3(1.239f, -1.231f, 7.5f).FloorDecimalPoint(2);
        Assert.Equal(1.23f, floored.x, 4);
        Assert.Equal(-1.24f, floored.y, 4);
        Assert.Equal(7f, new Vector3(7.9f, 0f, 0f).FloorDecimalPoint(0).x);
    }
}
