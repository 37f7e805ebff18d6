// Part of the stand-in of the Unity engine: the legacy ParticleEmitter, counting what it is asked to emit.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;
		public bool emit { get; set; } = true;
		public float minEmission { get; set; } = 50f;
		public float maxEmission { get; set; } = 50f;
		public float minEnergy { get; set; } = 1f;
		public float maxEnergy { get; set; } = 1f;
		public int particleCount { get; private set; }
		/// <summary>How many Emit calls this emitter got (for tests).</summary>
		public int EmitCalls { get; private set; }

		public void Emit() { EmitCalls++; particleCount += (int)maxEmission; }
		public void Emit(int count) { EmitCalls++; particleCount += count; }
		public void ClearParticles() => particleCount = 0;
	}
}
