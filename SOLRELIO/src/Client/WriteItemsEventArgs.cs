/*
 * Event data that carries a collection of named values to be written; the collection is set once
 * in the constructor and then exposed read-only.
 */
using SOLRELIO.Data;

namespace SOLRELIO.Client

{
    public class WriteItemsEventArgs

    {

        private ItemValueCollection _itemValueCollection;

        public ItemValueCollection ItemValueCollection

        {

            get

            {

                return _itemValueCollection;

            }

        }

        public WriteItemsEventArgs(ItemValueCollection itemValueCollection)

        {

            _itemValueCollection = itemValueCollection;

        }

    }

}
