using System;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// アプリ起動
    /// </summary>
    [Serializable]
    public class OpenResponse : AbstractEntity
    { 
        
    }
}
