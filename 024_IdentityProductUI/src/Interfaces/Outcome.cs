/*
 * Results a window reports through ModalResult, such as Refused set on closing.
 */
namespace Identity.Product.UI.Interfaces
{
    public enum Outcome
    {
        Undefined,
        Closed,
        Canceled,
        Refused,
        Error,
        Yes,
        Success,
        Cancel,
        Failure,
        Logout
    }
}
