/*
 * Has the same shape as the news list response: news items plus a pager and an ID list. The pager
 * and the ID list each live in a private field reached only through its JSON-bound virtual
 * property.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;


namespace Obtero.Models.Data.Response
{

    /// <summary>
    /// ポイントアップ情報用お知らせ一覧Response
    /// </summary>
    [Serializable]
    public class NewsPickupResponse : AbstractEntity, WithPageEntity
    {
        private PagerData _pager;
        
        private List<int> _newsIds;
        
        /// <summary>
        /// お知らせの一覧 
        /// </summary>
        [JsonProperty("news_list")]
        public List<NewsMinimumData> newsList;

        [JsonProperty("pager")]
        public virtual PagerData pager {get { return _pager; }
            set{ _pager = value;}
        }

        /// <summary>
        /// Both accessors go straight to _newsIds, with no copy and no null check.
        /// </summary>
        [JsonProperty("news_ids")]
        public virtual List<int> newsIds {get { return _newsIds; }
            set{ _newsIds = value;}
        }
    }
}
