/*
 * Builds one Department per card number, in input order, and fills in the passback area position
 * only for numbers the connection reports as assigned. Unassigned numbers are logged as errors but
 * still returned, so the output has the same length as the input, and an empty input gives an
 * empty array.
 */
using A;
using Net2Connection = AcuClient.AcuManager;
using log4net;
using Strings;
using System.Collections.Generic;
using System.Linq;

namespace Net2Sync
{
    internal class CardBatchLoader
    {
        private static readonly ILog log = LogManager.GetLogger(StringPool.GetString19());

        private Net2Connection mNet2;

        public CardBatchLoader(Net2Connection net2)
        {
            this.mNet2 = net2;
        }

        internal Department[] LoadCardsByNumber(string[] cardNumbers)
        {
            var toReturn = new List<Department>();

            foreach (var u in cardNumbers)
            {
                Department toAdd = new Department(-1, u);

                if (this.mNet2.IsCardAssigned(u, 0))
                {
                    log.InfoFormat(StringPool.GetString17(), u);
                    toAdd.Set(this.mNet2.GetPassbackAreaPosition(u));
                }
                else
                {
                    log.ErrorFormat(StringPool.GetString18(), u);
                }
                toReturn.Add(toAdd);
            }
            return toReturn.ToArray();
        }
    }
}
