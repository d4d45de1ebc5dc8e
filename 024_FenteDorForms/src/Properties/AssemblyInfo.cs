using FenteDor.Forms.Core;

// Registers the engine's start: AssemblyInitializer.Load() runs DefaultInitialization.
[assembly: AssemblyInitialization(typeof(FenteDor.Forms.DefaultInitialization))]

// The tests run the interpreter on small bytecode directly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("024_FenteDorForms.Tests")]
