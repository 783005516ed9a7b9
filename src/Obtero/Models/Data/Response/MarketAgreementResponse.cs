/*
 * Declares no keys of its own, so only inherited AbstractEntity members can be filled from this
 * reply.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MarketAgreementResponse : AbstractEntity
    {
    }
}
