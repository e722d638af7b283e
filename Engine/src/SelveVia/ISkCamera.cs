using System;

namespace SelveVia
{
    /// <summary>
    /// The scene camera as SkRoot.Camera hands it out (SKCamera implements it).
    /// </summary>
    public interface ISkCamera
    {
        Action OnMainCameraSet { get; set; }
        void SetMainCameraEnable(bool isEnable);
    }
}
