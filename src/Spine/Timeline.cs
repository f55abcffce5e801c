using System.Collections.Generic;

namespace Spine {
public interface Timeline {
	/** @param event May be null to not collect fired events. */
	void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);
}
}
