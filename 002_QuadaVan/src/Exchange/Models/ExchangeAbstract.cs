/*
 * Keeps the miteroEntities context passed at construction, so derived import classes can query it
 * through DbContext.
 */
using QuadaVan.Models;

namespace QuadaVan.Exchange.Models
{
    public abstract class ExchangeAbstract
    {
        protected miteroEntities DbContext { get; private set; }
        public ExchangeAbstract(miteroEntities pDbContext)
        {
            DbContext = pDbContext;
        }
    }
}
