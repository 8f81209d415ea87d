// Stand-in for the Spine runtime (built as Assembly-CSharp-firstpass, where Unity puts plug-in code):
// declarations of the types that src/Spine names, and nothing more.
namespace Spine
{
    public class Skeleton { }

    public class AtlasPage { }

    public class ExposedList<T> { }

    public class Event { }

    public class AnimationState { }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset { }
}
