/*
 * Holds one page of player trophy entries along with its pager.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;


namespace Obtero.Models.Data.Response
{

    /// <summary>
    /// 主力選手賞リストResponse 
    /// </summary>
    [Serializable]
    public class PlayerTrophyListResponse : AbstractEntity, WithPageEntity
    {
        private PagerData _pager;
        
        /// <summary>
        /// 主力選手賞リスト
        /// </summary>
        [JsonProperty("player_trophies")]
        public List<PlayerTrophyLargeData> playerTrophies;

        /// <summary>
        /// The "pager" key binds to this virtual property, whose accessors just read and write
        /// _pager.
        /// </summary>
        [JsonProperty("pager")]
        public virtual PagerData pager {get { return _pager; }
            set{ _pager = value;}
        }
    }
}
