using FenteDor.Forms.Core;

// Registers the engine's start: AssemblyInitializer.Load() runs DefaultInitialization.
[assembly: AssemblyInitialization(typeof(FenteDor.Forms.DefaultInitialization))]
