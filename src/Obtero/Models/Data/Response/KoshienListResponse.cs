/*
 * Carries a paged list of Koshien entry team histories.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class KoshienListResponse : AbstractEntity, WithPageEntity
    {
        /// <summary>
        /// Backs the virtual pager property, which Newtonsoft fills through its setter from the
        /// pager key.
        /// </summary>
        private PagerData _pager;

        [Newtonsoft.Json.JsonProperty("koshien_entry_teams")]
        public System.Collections.Generic.List<KoshienEntryTeamHistoryData> koshienEntryTeams;

        [Newtonsoft.Json.JsonProperty("pager")]
        virtual public PagerData pager
        {
            get { return _pager; }
            set { _pager = value; }
        }
    }
}
