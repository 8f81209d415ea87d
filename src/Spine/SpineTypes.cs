/*
 * Shared Spine runtime types: attachment kinds, blend modes, path position, rotation and spacing
 * modes and texture wrap modes, plus contracts for per-frame updates, texture loading and
 * unloading, and timelines applied to a skeleton.
 */
namespace Spine {
	public enum AttachmentType {
		Region, Boundingbox, Mesh, Linkedmesh, Path
	}

	public enum BlendMode {
		normal, additive, multiply, screen
	}

	public interface IUpdatable {
		void Update();
	}

	public enum PositionMode {
		Fixed, Percent
	}

	public enum RotateMode {
		Tangent, Chain, ChainScale
	}

	public enum SpacingMode {
		Length, Fixed, Percent
	}

	public interface TextureLoader {
		void Load (AtlasPage page, string path);
		void Unload (object texture);
	}

	public enum TextureWrap {
		MirroredRepeat, ClampToEdge, Repeat
	}

	public interface Timeline {
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
	}
}
