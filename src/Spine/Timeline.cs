/*
 * Spine timeline contract: Apply works on a skeleton between lastTime and time, with an events
 * list and an alpha blend weight.
 */
namespace Spine {
	public interface Timeline {
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
	}
}
