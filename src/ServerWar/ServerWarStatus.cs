/*
 * Pairs a server war status value with a DateTime; the constructor sets both public fields.
 */
using System;
using Zenlavio.Game;

namespace Zenlavio.ServerWar
{
    public struct ServerWarStatus
    {
        public EServerWarStatus eServerWarStatus;
        public DateTime dateTime;
        public ServerWarStatus(EServerWarStatus status, DateTime dateTime)
        {
            eServerWarStatus = status;
            this.dateTime = dateTime;
        }
    }
}
