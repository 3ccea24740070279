// Stand-in for the visual styles library of the namespace Skybound.VisualStyles, with only the
// members the program calls. The program's look comes from Application.EnableVisualStyles, so
// these types change nothing on screen: the filter only records which controls asked for it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Skybound.VisualStyles
{
    public enum VisualStyleEnhanced { Never, Always }

    /// <summary>The scope in which the program's windows are created.</summary>
    public sealed class VisualStyleContext : IDisposable
    {
        private VisualStyleContext() { }

        public static VisualStyleContext Create()
        {
            return new VisualStyleContext();
        }

        public void Dispose() { }
    }

    /// <summary>A designer component that marks controls for enhanced visual styles.</summary>
    public class VisualStyleFilter : Component
    {
        private readonly Dictionary<Control, VisualStyleEnhanced> _enhanced = new Dictionary<Control, VisualStyleEnhanced>();

        public void SetVisualStyleEnhanced(Control control, VisualStyleEnhanced value)
        {
            _enhanced[control] = value;
        }
    }
}
