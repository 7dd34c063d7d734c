// STAND-IN: the activation key check. The key algorithm is not available, so this check
// refuses every key: check returns false and leaves a message in its third argument.
namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Key check used by the activation dialogs and by Licence.IsActivated (stand-in, always
    /// refuses).
    /// </summary>
    public class RegisteredCheck
    {
        /// <summary>
        /// Checks the activation key. Refuses every key; key and keyBytes are left as they are.
        /// </summary>
        public bool check(ref string key, ref byte[] keyBytes, ref string message)
        {
            message = "The activation key cannot be checked: the key check is not available in this build.";
            return false;
        }
    }
}
