/*
 * Callback told whether the game view is being shown or hidden.
 */
namespace Facebook.Unity
{
    public delegate void HideUnityDelegate(bool isUnityShown);
}
