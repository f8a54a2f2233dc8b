/*
 * Builds one Department per card number, in input order, and sets the passback area position only
 * for cards the connection finds when checked with an empty rule array. Cards that are not found
 * are logged as errors but still appear in the result, each keeping the -1 and number it was
 * constructed with.
 */
using A;
using B;
using log4net;
using Strings;
using System.Collections.Generic;
using System.Linq;

namespace Net2Sync
{
    internal class CardLoader
    {
        private static readonly ILog log = LogManager.GetLogger(StringPool.GetString5());

        private Net2Connection mNet2;

        public CardLoader(Net2Connection net2)
        {
            this.mNet2 = net2;
        }

        internal Department[] LoadCards(string[] cardNumbers)
        {
            var toReturn = new List<Department>();

            foreach (var u in cardNumbers)
            {
                Department toAdd = new Department(-1, u);

                if (this.mNet2.CardExists(u, new AccessRule[0]))
                {
                    log.InfoFormat(StringPool.GetString3(), u);
                    toAdd.Set(this.mNet2.GetPassbackAreaPositionForCardNumber(u));
                }
                else
                {
                    log.ErrorFormat(StringPool.GetString4(), u);
                }
                toReturn.Add(toAdd);
            }
            return toReturn.ToArray();
        }
    }
}
