/*
 * Partial class implementing ICreditCardRepository, here declaring only an empty public
 * constructor.
 */
namespace NorreRel.DataComponent
{
    public partial class CreditCardRepository : NorreRel.DataComponent.ICreditCardRepository
    {
        public CreditCardRepository()
        {
        }
    }

}
