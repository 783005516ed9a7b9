/*
 * Carries one page of interleague champion blocks along with its pager. Because pager is virtual,
 * a subclass can override where the value is stored, while Newtonsoft still sets it through the
 * setter.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class InterleagueChampionListResponse : AbstractEntity, WithPageEntity
    {
        private PagerData _pager;

        [Newtonsoft.Json.JsonProperty("interleague_champion_blocks")]
        public System.Collections.Generic.List<InterleagueChampionBlockData> interleagueChampionBlocks;

        [Newtonsoft.Json.JsonProperty("pager")]
        virtual public PagerData pager
        {
            get { return _pager; }
            set { _pager = value; }
        }
    }
}
