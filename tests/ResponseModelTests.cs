using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obtero.Models.Data;
using Obtero.Models.Data.Response;
using Xunit;

public class ResponseModelTests
{
    private static readonly DateTime Stamp = new DateTime(2024, 5, 6, 7, 8, 9);

    private static IEnumerable<MemberInfo> JsonMembers(Type type)
    {
        return type.GetMembers(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => (m is FieldInfo || m is PropertyInfo) && m.GetCustomAttribute<JsonPropertyAttribute>() != null);
    }

    private static Type TypeOf(MemberInfo member)
    {
        return member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
    }

    private static object ValueOf(MemberInfo member, object target)
    {
        return member is FieldInfo ? ((FieldInfo)member).GetValue(target) : ((PropertyInfo)member).GetValue(target);
    }

    /// <summary>JSON as the server would send it for a member of this type.</summary>
    private static JToken Sample(Type type, MemberInfo member)
    {
        Type plain = Nullable.GetUnderlyingType(type) ?? type;
        JsonConverterAttribute converter = member == null ? null : member.GetCustomAttribute<JsonConverterAttribute>();
        if (plain == typeof(bool)) return converter != null && converter.ConverterType == typeof(BoolConverter) ? (JToken)1 : true;
        if (plain == typeof(DateTime)) return Stamp.ToString("yyyy-MM-dd HH:mm:ss");
        if (plain == typeof(string)) return "text";
        if (plain.IsEnum) return 0;
        if (plain.IsPrimitive || plain == typeof(decimal)) return 7;
        if (plain.IsGenericType && plain.GetGenericTypeDefinition() == typeof(List<>)) return new JArray(Sample(plain.GetGenericArguments()[0], null));
        if (plain.IsGenericType && plain.GetGenericTypeDefinition() == typeof(Dictionary<,>)) return new JObject(new JProperty("k", Sample(plain.GetGenericArguments()[1], null)));
        return new JObject();
    }

    [Fact]
    public void EveryReplyModelTakesEachFieldFromItsKey()
    {
        Type[] models = typeof(LoginResponse).Assembly.GetTypes()
            .Where(t => t.Namespace == "Obtero.Models.Data.Response" && t.IsClass && !t.IsAbstract && typeof(AbstractEntity).IsAssignableFrom(t))
            .ToArray();
        Assert.True(models.Length >= 90);

        foreach (Type model in models)
        {
            var json = new JObject();
            foreach (MemberInfo member in JsonMembers(model))
            {
                json[member.GetCustomAttribute<JsonPropertyAttribute>().PropertyName] = Sample(TypeOf(member), member);
            }
            object reply = json.ToObject(model);
            foreach (MemberInfo member in JsonMembers(model))
            {
                Type type = Nullable.GetUnderlyingType(TypeOf(member)) ?? TypeOf(member);
                object value = ValueOf(member, reply);
                string where = model.Name + "." + member.Name;
                Assert.True(value != null, where);
                if (type == typeof(bool)) Assert.True((bool)value, where);
                else if (type == typeof(DateTime)) Assert.Equal(Stamp, (DateTime)value);
                else if (type == typeof(string)) Assert.Equal("text", value);
                else if (type.IsPrimitive) Assert.Equal(7.0, Convert.ToDouble(value));
                else if (type.IsGenericType) Assert.True(((ICollection)value).Count == 1, where);
            }
        }
    }

    [Fact]
    public void DatesAndFlagsReadTheServerFormsAndMissingKeysKeepDefaults()
    {
        var page = JsonConvert.DeserializeObject<MyPageResponse>("{\"is_unread_team_timeline\": 0, \"refresh_time\": 30, \"user_meteor_boss\": {\"remain_life\": 850}}");
        Assert.False(page.isUnreadTeamTimeline);
        Assert.Equal(30, page.refreshTime);
        Assert.Equal(850, page.userMeteorBoss.remainLife);
        Assert.Null(page.teamRank);
        Assert.True(JsonConvert.DeserializeObject<MyPageResponse>("{\"is_unread_team_timeline\": true}").isUnreadTeamTimeline);
        Assert.True(JsonConvert.DeserializeObject<PreSignupResponse>("{\"is_registered\": \"1\"}").isRegistered);

        var wish = JsonConvert.DeserializeObject<PositionWishSubmitResponse>("{\"suspend_at\": \"2024-12-31 23:59:00\"}");
        Assert.Equal(new DateTime(2024, 12, 31, 23, 59, 0), wish.suspendAt);
        Assert.Null(JsonConvert.DeserializeObject<PositionWishSubmitResponse>("{}").suspendAt);
        Assert.Null(JsonConvert.DeserializeObject<PositionWishSubmitResponse>("{\"suspend_at\": null}").suspendAt);

        var start = JsonConvert.DeserializeObject<PracticeStartResponse>("{\"coin\": 5}");
        Assert.Equal(DateTime.MinValue, start.physicalUpdatedAt);
        Assert.Equal(0, start.currentPhysical);

        var ranking = JsonConvert.DeserializeObject<ProfileRankingResponse>("{\"created_at\": \"2023-01-02 03:04:05\"}");
        Assert.Equal(new DateTime(2023, 1, 2, 3, 4, 5), ranking.createdAt);
        Assert.Equal(DateTime.MinValue, ranking.updatedAt);
        Assert.Null(ranking.pager);

        // Dates are written back in the server's form.
        Assert.Contains("\"suspend_at\":\"2024-12-31 23:59:00\"", JsonConvert.SerializeObject(wish));
    }

    [Fact]
    public void MeteorCollectRepliesMergeTheSharedPart()
    {
        var shared = JsonConvert.DeserializeObject<MeteorCollectResponse>("{\"friend_num\": 4, \"coin\": 12, \"reinit_required\": 1, \"sleep_time\": 3}");
        var collect = JsonConvert.DeserializeObject<MeteorCollectResponse>("{\"destroyed_mks\": [1, 2], \"coin\": 1}");
        collect.Merge(shared);
        Assert.Equal(4, collect.friendNum);
        Assert.Equal(12, collect.coin);
        Assert.True(collect.reinitRequired);
        Assert.Equal(new List<long> { 1, 2 }, collect.destroyedMks);

        var boss = JsonConvert.DeserializeObject<MeteorBossCollectResponse>("{\"user_meteor_boss\": {}}");
        boss.Merge(shared);
        Assert.NotNull(boss.userMeteorBoss);
        Assert.Equal(3, boss.sleepTime);
        Assert.Throws<NullReferenceException>(() => boss.Merge(null));
    }
}
