/*
 * Callback with no arguments, run when SDK initialisation has finished.
 */
namespace Facebook.Unity
{
    public delegate void InitDelegate();
}
