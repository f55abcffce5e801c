// Stand-in for the Spine runtime: the skeleton, atlas page and event types the timeline and
// texture loader name. The skeleton's bones and art are not loaded, so they hold nothing.
namespace Spine {
public class Skeleton {
}

public class AtlasPage {
}

public class Event {
}
}
