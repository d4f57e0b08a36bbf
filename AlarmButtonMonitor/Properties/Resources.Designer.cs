using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;


namespace AlarmButtonMonitor.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (Resources.resourceMan == null)
				{
					Resources.resourceMan = new ResourceManager("AlarmButtonMonitor.Properties.Resources", typeof(Resources).Assembly);
				}
				return Resources.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Resources.resourceCulture;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				Resources.resourceCulture = value;
			}
		}

		internal static UnmanagedMemoryStream Sound
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Resources.ResourceManager.GetStream("Sound", Resources.resourceCulture);
			}
		}

		internal static Bitmap AlarmIcon
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (Bitmap)Resources.ResourceManager.GetObject("AlarmIcon", Resources.resourceCulture);
			}
		}

		internal static Bitmap Image1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (Bitmap)Resources.ResourceManager.GetObject("Image1", Resources.resourceCulture);
			}
		}

		internal static Bitmap Image2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (Bitmap)Resources.ResourceManager.GetObject("Image2", Resources.resourceCulture);
			}
		}

		internal static Bitmap Image3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (Bitmap)Resources.ResourceManager.GetObject("Image3", Resources.resourceCulture);
			}
		}

		internal static Bitmap Image4
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (Bitmap)Resources.ResourceManager.GetObject("Image4", Resources.resourceCulture);
			}
		}

		internal static Bitmap Image5
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (Bitmap)Resources.ResourceManager.GetObject("Image5", Resources.resourceCulture);
			}
		}
	}
}
