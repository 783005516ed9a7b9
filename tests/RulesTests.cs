/*
 * Covers the ordering and rule helpers that list screens use. These are the sort delegates for
 * held game items and cutie items, order and priority sorting, equipment set lookup, term checks,
 * hex colour parsing and two vector helpers. Item is a bare model implementing the three entity
 * interfaces, so the extension methods can be tried on hand-set values. Tests that need real held
 * items log in through TestHost and grant them via DebugService. Grant waits on each grant so the
 * sort sees them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obtero;
using Obtero.Const;
using Obtero.Models.Data;
using Obtero.Service;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Holds only what the three interfaces need. A null sortOrder or sortPriority stands for a
    /// missing value.
    /// </summary>
    private class Item : SortOrderEntity, SortPriorityEntity, TermEntity
    {
        public int? sortOrder { get; set; }
        public int? sortPriority { get; set; }
        public DateTime startAt { get; set; }
        public DateTime endAt { get; set; }
    }

    /// <summary>
    /// Runs a DebugService call that reports through a (Metadata, response) callback. It waits
    /// until the call answers and fails the test unless it succeeded.
    /// </summary>
    private static void Grant(Action<Action<Metadata, Beltelio.Logic.Backend.JsonNetBackendResponse>> call)
    {
        Metadata done = null;
        call((meta, json) => done = meta);
        TestHost.Until(() => done != null);
        Assert.True(done.isSuccess);
    }

    /// <summary>The held game items' ids once sorted as a list screen does, ties by unique id.</summary>
    private static long[] Sorted(SortType type, SortOrder order)
    {
        SortExt.SortDelegate sort = type.GetSortDelegate();
        // Ties under the chosen delegate fall back to SortUniqueId, making the result fully
        // determined. List.Sort is not stable, so without this, equal items could come out in
        // either order.
        MyUserData.Instance.userGameItems.Sort((x, y) => sort(x, y, order) != 0 ? sort(x, y, order) : SortExt.SortUniqueId(x, y));
        // The user's list is sorted in place, so each call starts from the order the previous call
        // left.
        return MyUserData.Instance.userGameItems.Select(i => i.id).ToArray();
    }

    [Fact]
    public void HeldGameItemsSortByTheirValuesWithTiesByUniqueId()
    {
        TestHost.Fresh();
        TestHost.Login();
        // Ids 1 and 2: power 3. Id 3: power 5. Id 4: a glove, no power.
        Grant(done => DebugService.New().DebugReceiverGameItem(10001, 2, done));
        Grant(done => DebugService.New().DebugReceiverGameItem(10002, 1, done));
        Grant(done => DebugService.New().DebugReceiverGameItem(20001, 1, done));
        Grant(done => DebugService.New().EquipItemSkill(MyUserData.Instance.id, 501, 8, 10002, done));
        // Item id 2 gains 40 experience points, which puts it first in the experience sort below.
        Grant(done => DebugService.New().ReceiveGameItemExperiencePoint(2, 40, done));

        // Descending power puts 5 (id 3) first, then the two 3s, then the powerless glove.
        // Ascending puts the glove first. Both keep the tie as 1, 2, because the unique-id
        // tie-break ignores the order.
        Assert.Equal(new long[] { 3, 1, 2, 4 }, Sorted(SortType.Power, SortOrder.Descending));
        Assert.Equal(new long[] { 4, 1, 2, 3 }, Sorted(SortType.Power, SortOrder.Ascending));
        Assert.Equal(new long[] { 2, 1, 3, 4 }, Sorted(SortType.ExperiencePoint, SortOrder.Descending));
        Assert.Equal(new long[] { 3, 1, 2, 4 }, Sorted(SortType.SkillNormal, SortOrder.Descending));
        // Kind has no item comparer: only the unique id orders.
        Assert.Equal(new long[] { 1, 2, 3, 4 }, Sorted(SortType.Kind, SortOrder.Descending));

        // Name defaults to ascending and Price to descending.
        Assert.Equal(Obtero.Const.SortOrder.Ascending, Obtero.Const.SortType.Name.GetDefault());
        Assert.Equal(Obtero.Const.SortOrder.Descending, Obtero.Const.SortType.Price.GetDefault());
        Assert.Equal(Obtero.Const.SortOrder.Ascending, Obtero.Const.SortOrder.Descending.GetReverseOrder());
        // An undefined order such as 7 reverses to Descending and has no sprite part name.
        Assert.Equal(Obtero.Const.SortOrder.Descending, ((Obtero.Const.SortOrder)7).GetReverseOrder());
        Assert.Equal("up", Obtero.Const.SortOrder.Ascending.GetSortOrderSpritePartName());
        Assert.Equal("down", Obtero.Const.SortOrder.Descending.GetSortOrderSpritePartName());
        Assert.Null(((Obtero.Const.SortOrder)7).GetSortOrderSpritePartName());
    }

    [Fact]
    public void CutieItemsSortByAbilityWithEffectiveItemsFirst()
    {
        // none has charm 0, which the charm sort treats as not effective: it goes last in both
        // directions.
        var none = new UserCutieGrowthItemData { havingAmount = 5, master = new CutieGrowthItemData { name = "c", charm = 0, waitSeconds = 10 } };
        var small = new UserCutieGrowthItemData { havingAmount = 1, master = new CutieGrowthItemData { name = "a", charm = 2, waitSeconds = 30 } };
        var big = new UserCutieGrowthItemData { havingAmount = 3, master = new CutieGrowthItemData { name = "b", charm = 9, waitSeconds = 20 } };
        var list = new List<UserCutieGrowthItemData> { none, small, big };

        var charm = Obtero.Const.SortType.Charm.GetCutieGrowthSortDelegate();
        list.Sort((x, y) => charm(x, y, Obtero.Const.SortOrder.Ascending));
        // Ascending gives small (2), big (9), then none.
        Assert.Equal(new[] { small, big, none }, list);
        list.Sort((x, y) => charm(x, y, Obtero.Const.SortOrder.Descending));
        Assert.Equal(new[] { big, small, none }, list);

        var wait = Obtero.Const.SortType.WaitTime.GetCutieGrowthSortDelegate();
        list.Sort((x, y) => wait(x, y, Obtero.Const.SortOrder.Ascending));
        // Wait time ascending gives 10, 20, 30 seconds. Here the charm-0 item is not held back.
        Assert.Equal(new[] { none, big, small }, list);

        // An unknown type falls back to name; a missing master sorts as an empty name.
        var noMaster = new UserCutieGrowthItemData { havingAmount = 0 };
        list.Add(noMaster);
        var fallback = Obtero.Const.SortType.Price.GetCutieGrowthSortDelegate();
        list.Sort((x, y) => fallback(x, y, Obtero.Const.SortOrder.Ascending));
        // Price has no cutie growth comparer, so names order a, b, c, with noMaster's missing
        // master read as an empty name ahead of them.
        Assert.Equal(new[] { noMaster, small, big, none }, list);

        var cures = new List<UserCutieCureItemData>
        {
            new UserCutieCureItemData { havingAmount = 1, master = new CutieCureItemData { name = "x" } },
            new UserCutieCureItemData { havingAmount = 4, master = new CutieCureItemData { name = "y" } },
        };
        var amount = Obtero.Const.SortType.Amount.GetCutieCureSortDelegate();
        cures.Sort((x, y) => amount(x, y, Obtero.Const.SortOrder.Descending));
        // Amount descending puts the item held 4 times ahead of the one held once.
        Assert.Equal(4, cures[0].havingAmount);
    }

    [Fact]
    public void OrderAndPriorityTreatMissingValuesAsZero()
    {
        var two = new Item { sortOrder = 2, sortPriority = 2 };
        var missing = new Item();
        var minus = new Item { sortOrder = -1, sortPriority = -1 };

        var byOrder = new List<Item> { two, missing, minus };
        // A null sortOrder counts as 0, so ascending gives -1, null, 2. GetSortOrder on a null
        // entity also gives 0.
        byOrder.ExecuteSortByOrder();
        Assert.Equal(new[] { minus, missing, two }, byOrder);
        Assert.Equal(0, ((SortOrderEntity)null).GetSortOrder());

        var byPriority = new List<Item> { minus, missing, two };
        // Priority sorts high first: 2, then null as 0, then -1.
        byPriority.ExecuteSortByPriority();
        Assert.Equal(new[] { two, missing, minus }, byPriority);
    }

    [Fact]
    public void TheTutorialsItemsAndEquipmentSetFollowThePriorityAndSetRules()
    {
        TestHost.Fresh();
        TestHost.Login();
        TutorialService tutorial = TutorialServiceGenerated.New();
        tutorial.SetPosition(FieldingPositionType.Catcher);
        bool done = false;
        // Loading step 1 of the tutorial JSON fills the user's items and equipment sets used
        // below. done is set in its success callback.
        tutorial.TutorialJson(1, () => done = true, meta => { });
        TestHost.Until(() => done);

        // The gacha item (priority 0) goes after the three equipped at the main priority.
        List<UserGameItemLargeData> items = MyUserData.Instance.userGameItems;
        // Reversing first keeps the result from depending on the order the server sent the items
        // in.
        items.Reverse();
        items.ExecuteSortByPriority();
        Assert.Equal(new[] { 1, 1, 1, 0 }, items.Select(i => i.priority));

        // The tutorial's set has no number (0) and is equipped.
        List<UserGameItemEquipmentSetData> sets = MyUserData.Instance.gameItemEquipmentSets;
        sets.Add(new UserGameItemEquipmentSetData { setNumber = 2 });
        sets.Add(new UserGameItemEquipmentSetData { setNumber = 1 });
        sets.SortEquipmentSetList();
        // SortEquipmentSetList orders by setNumber ascending, so the tutorial's set 0 comes first.
        Assert.Equal(new[] { 0, 1, 2 }, sets.Select(s => s.setNumber));
        Assert.Same(sets[0], sets.GetEquippedSet());

        sets.UpdateEquippedSet(2);
        // UpdateEquippedSet(2) marks set 2 equipped and clears the others.
        Assert.Equal(new[] { false, false, true }, sets.Select(s => s.isEquipped));
        Assert.Same(sets[2], sets.GetEquippedSet());
        Assert.Same(sets[1], sets.GetEquipmentSet(1));
        // GetEquipmentSet looks up by setNumber and gives null for a number no set has.
        Assert.Null(sets.GetEquipmentSet(9));

        sets.UpdateEquippedSet(9);
        // Equipping a number no set has leaves none equipped.
        Assert.Null(sets.GetEquippedSet());
    }

    [Fact]
    public void TermsAreOpenBetweenInclusiveBoundsAndMinValueIsUnbounded()
    {
        DateTime now = DateTime.Now;
        // A MinValue start or end is open on that side. A start tomorrow, or an end one second
        // ago, gives closed.
        Assert.True(new Item { startAt = now.AddDays(-1), endAt = now.AddDays(1) }.IsOpen());
        Assert.True(new Item { startAt = DateTime.MinValue, endAt = DateTime.MinValue }.IsOpen());
        Assert.True(new Item { startAt = now.AddDays(-1), endAt = DateTime.MinValue }.IsOpen());
        Assert.False(new Item { startAt = now.AddDays(1), endAt = DateTime.MinValue }.IsOpen());
        Assert.False(new Item { startAt = DateTime.MinValue, endAt = now.AddSeconds(-1) }.IsOpen());
    }

    [Fact]
    public void HexTextBecomesAColour()
    {
        // The leading # is optional. Six digits give alpha 1, and eight digits read the last pair
        // as alpha, so 00 gives 0.
        Assert.Equal(new Color(1f, 0f, 0f, 1f), "#ff0000".ToColor());
        Assert.Equal(new Color(0f, 1f, 0f, 0f), "00ff0000".ToColor());
        // Unparsable text and null both give white.
        Assert.Equal(Color.white, "nonsense".ToColor());
        Assert.Equal(Color.white, ((string)null).ToColor());
    }

    [Fact]
    public void VectorsTurnTowardATargetAndFloorDecimals()
    {
        // Forward up, target to the right: atan2 0 minus 90 degrees.
        Quaternion turn = Vector3.zero.LookAt2D(new Vector3(5f, 0f, 0f), Vector2.up);
        // eulerAngles lie in [0, 360), so -90 degrees reads as 270. The comparison is to 3 decimal
        // places.
        Assert.Equal(270f, turn.eulerAngles.z, 3);
        // Forward right, target above: 90 degrees.
        Assert.Equal(90f, Vector3.zero.LookAt2D(new Vector3(0f, 2f, 0f), Vector2.right).eulerAngles.z, 3);

        // Flooring goes toward negative infinity: to 2 places, 1.239 gives 1.23 and -1.231 gives
        // -1.24. To 0 places, 7.9 gives 7.
        Vector3 floored = new Vector3(1.239f, -1.231f, 7.5f).FloorDecimalPoint(2);
        Assert.Equal(1.23f, floored.x, 4);
        Assert.Equal(-1.24f, floored.y, 4);
        Assert.Equal(7f, new Vector3(7.9f, 0f, 0f).FloorDecimalPoint(0).x);
    }
}
