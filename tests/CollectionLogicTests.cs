/*
 * Checks the collection task queries against master data and a fixed set of user holdings. The
 * plain logic is expected to read holdings from MyUserData only, while the practice logic also
 * counts item ids listed in the practice state, so the same task can be complete in one and not in
 * the other.
 */
using System.Collections.Generic;
using System.IO;
using Obtero.Common;
using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Models.State;
using Obtero.Service;
using Xunit;

public class CollectionLogicTests
{
    public CollectionLogicTests()
    {
        // Master data has to be loaded before any logic call, and the file path is resolved
        // against the folder the test binaries run from.
        MasterDataManager.LoadResources(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "master_data.json")));
        // xUnit builds a new instance of the class for each test, but singletons persist, so the
        // state holder is cleared to keep a practice state filled by one test out of the next.
        StateManager.Instance.Clear();
        MyUserData.Instance.userItems = new List<UserItemLargeData>
        {
            new UserItemLargeData { itemId = 101, havingAmount = 3 },
            new UserItemLargeData { itemId = 102, havingAmount = 5 },
            new UserItemLargeData { itemId = 103, havingAmount = 2 },
            new UserItemLargeData { itemId = 201, havingAmount = 4 },
        };
    }

    [Fact]
    public void CompleteSetsAreTheLowestHolding()
    {
        CollectionLogic logic = CollectionLogic.Instance;
        Assert.Equal(2, logic.GetCollectionTaskAmount(1));
        Assert.Equal(0, logic.GetCollectionTaskAmount(2));
        Assert.Equal(0, logic.GetCollectionTaskAmount(99));

        Assert.True(logic.IsCompleteCollectionTask(11));
        Assert.False(logic.IsCompleteCollectionTask(12));
        Assert.False(logic.IsCompleteCollectionTask(21));
        Assert.False(logic.IsCompleteCollectionTask(99));
        Assert.True(logic.IsCompleteAnyCollectionTask());
        Assert.Equal(new List<int> { 11 }, logic.GetAllCompleteTasks());

        MyUserData.Instance.userItems.Find(i => i.itemId == 101).havingAmount = 0;
        Assert.False(logic.IsCompleteAnyCollectionTask());
        Assert.Empty(logic.GetAllCompleteTasks());
    }

    [Fact]
    public void PracticeCountsEachItemHeldInThePracticeState()
    {
        PracticeState state = PracticeServiceGenerated.New().GetState();
        state.collectionItemIds.AddRange(new[] { 202, 202, 103 });

        var practice = new PracticeCollectionLogic();
        // The expected 3 for item 103 is the 2 held in MyUserData plus its one entry in the
        // practice list; 202 is held nowhere else and counts its two entries.
        Assert.Equal(2, practice.GetUserItemHavingAmount(202));
        Assert.Equal(3, practice.GetUserItemHavingAmount(103));
        Assert.Equal(2, practice.GetCollectionTaskAmount(2));
        Assert.True(practice.IsCompleteCollectionTask(21));
        Assert.Equal(new List<int> { 11, 12, 21 }, practice.GetAllCompleteTasks());
        // The plain logic ignores the practice state.
        Assert.False(CollectionLogic.Instance.IsCompleteCollectionTask(21));
    }
}
