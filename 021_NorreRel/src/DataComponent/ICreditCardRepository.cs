/*
 * Contract for looking up credit card movement rows by card number and document reference,
 * returned as a DataTable.
 */
namespace NorreRel.DataComponent
{
    using System.Data;

    public interface ICreditCardRepository
    {
        DataTable findCreditCardMovement(string creditCardNumber, string docRef);
    }

}
