/*
 * Two termination choices, each labelled through a Description attribute.
 */
namespace QUARONIX.Components
{
    public enum Termination
    {
        /// <summary>
        /// C# identifiers cannot begin with a digit, hence the underscore.
        /// </summary>
        [System.ComponentModel.Description("1kohm")]
        _1kohm,
        [System.ComponentModel.Description("50ohm")]
        _50ohm
    }
}
