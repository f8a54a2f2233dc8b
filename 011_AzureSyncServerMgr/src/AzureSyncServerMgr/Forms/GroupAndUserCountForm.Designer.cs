using Net2AzureSyncServerMgr.Resources;

namespace AzureSyncGui
{
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class ImageResources {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    internal ImageResources() {
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
      get {
        if (object.ReferenceEquals(resourceMan, null)) {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(UiAssets.UiStrings.C(), typeof(ImageResources).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
      get {
        return resourceCulture;
      }
      set {
        resourceCulture = value;
      }
    }

    internal static System.Drawing.Bitmap LoadBitmapOne() {
      return (System.Drawing.Bitmap)ResourceManager.GetObject(UiAssets.UiStrings.c(), resourceCulture);
    }

    internal static System.Drawing.Bitmap LoadBitmapTwo() {
      return (System.Drawing.Bitmap)ResourceManager.GetObject(UiAssets.UiStrings.D(), resourceCulture);
    }

    internal static System.Drawing.Bitmap LoadBitmapThree() {
      return (System.Drawing.Bitmap)ResourceManager.GetObject(UiAssets.UiStrings.d(), resourceCulture);
    }

    internal static System.Drawing.Bitmap LoadBitmapFour() {
      return (System.Drawing.Bitmap)ResourceManager.GetObject(UiAssets.UiStrings.E(), resourceCulture);
    }

    internal static System.Drawing.Bitmap LoadBitmapFive() {
      return (System.Drawing.Bitmap)ResourceManager.GetObject(UiAssets.UiStrings.e(), resourceCulture);
    }

    internal static System.Drawing.Bitmap LoadBitmapSix() {
      return (System.Drawing.Bitmap)ResourceManager.GetObject(UiAssets.UiStrings.F(), resourceCulture);
    }

    internal static System.Drawing.Bitmap LoadBitmapSeven() {
      return (System.Drawing.Bitmap)ResourceManager.GetObject(UiAssets.UiStrings.f(), resourceCulture);
    }

    internal static System.Drawing.Bitmap LoadBitmapEight() {
      return (System.Drawing.Bitmap)ResourceManager.GetObject(UiAssets.UiStrings.G(), resourceCulture);
    }

    internal static System.Drawing.Bitmap LoadBitmapNine() {
      return (System.Drawing.Bitmap)ResourceManager.GetObject(UiAssets.UiStrings.g(), resourceCulture);
    }

    internal static System.Drawing.Bitmap LoadBitmapTen() {
      return (System.Drawing.Bitmap)ResourceManager.GetObject(UiAssets.UiStrings.H(), resourceCulture);
    }

    internal static System.Drawing.Icon LoadIconOne() {
      return (System.Drawing.Icon)ResourceManager.GetObject(UiAssets.UiStrings.A(), resourceCulture);
    }

    internal static System.Drawing.Icon LoadIconTwo() {
      return (System.Drawing.Icon)ResourceManager.GetObject(UiAssets.UiStrings.h(), resourceCulture);
    }

    internal static System.Drawing.Bitmap LoadBitmapEleven() {
      return (System.Drawing.Bitmap)ResourceManager.GetObject(UiAssets.UiStrings.I(), resourceCulture);
    }

    internal static System.Drawing.Bitmap LoadBitmapTwelve() {
      return (System.Drawing.Bitmap)ResourceManager.GetObject(UiAssets.UiStrings.i(), resourceCulture);
    }
  }
}
