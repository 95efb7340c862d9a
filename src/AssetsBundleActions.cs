/*
 * Download asks for a bundle task to be queued; Start and End carry the same task, and End's
 * IsSuccess decides what follows.
 */
using UnityEngine;

public class AssetsBundleActions
{
    [FluxAttributes.FluxTag(Tag = FluxAttributes.TagTypes.System)]
    public struct Download:IAction
    {
        public BundleTask Task;
    }

    [FluxAttributes.FluxTag(Tag = FluxAttributes.TagTypes.System)]
    public struct Start : IAction
    {
        public BundleTask Task;
    }

    [FluxAttributes.FluxTag(Tag = FluxAttributes.TagTypes.System)]
    public struct End:IAction
    {
        public BundleTask Task;
    }

}
