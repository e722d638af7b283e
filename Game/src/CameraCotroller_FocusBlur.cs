using UnityEngine;

public class CameraCotroller_FocusBlur : MonoBehaviour
{
    public Vector2 _center = new Vector2(.5f, .5f);
    public float _blurFactor = 1;
    public float _blurStrength = 1;

    public Material mat;

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (mat)//背景模糊
        {
            // Blur runs at one eighth resolution, so 1920x1080 gives 240x135. Integer division
            // truncates.
            int width = source.width / 8;
            int height = source.height / 8;

            // Pass 0 reads these values, so they are set before the first Blit that uses mat.
            mat.SetVector("_BlurCenter", _center);
            mat.SetFloat("_BlurStrength", _blurStrength);
            mat.SetFloat("_BlurFactor", _blurFactor);

            // Each temporary is released at the end of this call, so nothing stays held across
            // frames.
            RenderTexture rt1 = RenderTexture.GetTemporary(width, height, 0, RenderTextureFormat.ARGBHalf);
            rt1.filterMode = FilterMode.Bilinear;
            Graphics.Blit(source, rt1);  //通过 Blit(source,rt1) 给新建的rt1赋值


            RenderTexture rt2 = RenderTexture.GetTemporary(width, height, 0, RenderTextureFormat.ARGBHalf);
            rt2.filterMode = FilterMode.Bilinear;
            Graphics.Blit(rt1, rt2, mat, 0);//通过mat 第一个通道的模糊计算 将 rt1  计算的的模糊结果 设置到rt2
                                            //通过 设置  mat 参数  _BlurCenter，_BlurStrength，_BlurFactor 控制模糊的中心，态度，力度
            mat.SetTexture("_BlurTex", rt2);//将模糊的图像rt2  传递给 mat着色器 文件
            Graphics.Blit(source, destination, mat, 1);   //对  source 源图像添加 Shader  mat着色器 第二个通道的聚焦模糊效果

            RenderTexture.ReleaseTemporary(rt1); //释放 RenderTexture
            RenderTexture.ReleaseTemporary(rt2);
        }
        else Graphics.Blit(source, destination);    //如果没有指定mat 则直接传递 source 源图像到destination
    }
    
    
}
