/*
 * Shows a save button that renders the attached camera once into a new Width by Hight render
 * texture. The result is copied into an RGB24 texture and written as a PNG, with a random
 * ten-character name, into the Png folder under the data path.
 */
using System;
using System.IO;
using UnityEngine;

public class Cam2Texture : MonoBehaviour {

    public int Width = 1080;
    public int Hight = 2340;

    private RenderTexture aR;
    private Camera m_Cam;

    // Use this for initialization
    void Start () {
        m_Cam = gameObject.GetComponent<Camera>();
    }
	
    // Update is called once per frame
    void Update () {
    }

    private string GetRandName()
    {
        string a = "abcdefghijklmnopqrstuvwxyz1234567890";
        string result = "";
        // Builds the name one character at a time from the string above, with ten picks in all.
        for (int i = 0; i < 10; i++)
        {
            int index = UnityEngine.Random.Range(0, a.Length-1);
            result = result + a[index];
        }

        return result;
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 200, 200), "保存"))
        {
            if (aR != null)
            {
                aR.Release();
                aR = null;
            }

            // Created on each click at the configured size, whatever the screen size is.
            aR = new RenderTexture(Width, Hight, 32);
            if (m_Cam != null)
            {
                m_Cam.targetTexture = aR;
                // ReadPixels copies from the active render texture, so active must point at the
                // camera's target before the read.
                RenderTexture.active = m_Cam.targetTexture;
                m_Cam.Render();
                
                Texture2D png = new Texture2D(aR.width, aR.height, TextureFormat.RGB24, false);
                png.ReadPixels(new Rect(0, 0, aR.width, aR.height), 0, 0);
                png.Apply();

                byte[] bytes = png.EncodeToPNG();
                string filename = "temp_" + GetRandName() + ".png";
                
                if (!Directory.Exists(Application.dataPath + "/Png"))
                {
                    Directory.CreateDirectory(Application.dataPath + "/Png");
                }
                
                string pngPath = Application.dataPath + "/Png/" + filename;
                FileStream file = File.Open(pngPath, FileMode.OpenOrCreate);
                BinaryWriter writer = new BinaryWriter(file);
                writer.Write(bytes);
                file.Close();
                writer.Close();
                
                Texture2D.Destroy(png);
                png = null;
                
                Debugger.Log("Save OK......" + filename);
                // Detaching the target lets the camera draw to the screen again, while
                // RenderTexture.active stays on aR.
                m_Cam.targetTexture = null;
            }
        }
    }
}
