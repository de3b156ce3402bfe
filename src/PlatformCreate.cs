using UnityEngine;

public class PlatformCreate : MonoBehaviour
{
    public Renderer[] Renderers; // PLATFORMUN RENKLENEN PARÇALARI

    // PLATFORM ÜRETİLDİĞİ ANDAKİ RENGİ KENDİ MATERYALİNDE TUTAR
    public void SetMat(Vector4 color)
    {
        foreach (Renderer r in Renderers)
        {
            r.material.color = color;
        }
    }
}
