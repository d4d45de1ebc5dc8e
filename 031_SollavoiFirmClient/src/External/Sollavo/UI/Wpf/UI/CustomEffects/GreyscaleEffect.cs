using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Sollavo.iFirm.Client.External.Sollavo.UI.Wpf.UI.CustomEffects
{
    /// <summary>Creates a greyscaled variant of the result of drawing the <see cref="Input"/>.</summary>
    internal class GreyscaleEffect : ShaderEffect
    {
        /// <summary>
        /// Builds the pack URI from the runtime assembly name, so the resource path after
        /// "component/" must match where Greyscale.ps is built into that assembly.
        /// </summary>
        static GreyscaleEffect()
        {
            string assemblyName = typeof(GreyscaleEffect).Assembly.GetName().Name;
            pixelShader.UriSource = new Uri(String.Format("pack://application:,,,/{0};component/External/Sollavo.UI.Wpf/UI/CustomEffects/Greyscale.ps", assemblyName));
        }

        public GreyscaleEffect()
        {
            this.PixelShader = pixelShader;
            // Pushes the current Input into sampler register 0 so the shader has a value before
            // Input is ever set.
            this.UpdateShaderValue(InputProperty);
        }

        /// <summary>Gets or sets the drawing Brush to be converted to a greyscale.</summary>
        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }

        public static readonly DependencyProperty InputProperty = ShaderEffect.RegisterPixelShaderSamplerProperty("Input", typeof(GreyscaleEffect), 0);

        /// <summary>
        /// A single PixelShader is shared by every instance. Field initializers run before the
        /// static constructor body, so it exists when UriSource is set.
        /// </summary>
        private static readonly PixelShader pixelShader = new PixelShader();
    }
}
