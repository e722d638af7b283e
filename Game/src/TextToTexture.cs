/*
 * Renders a string into a new Texture2D by copying glyphs from a font's atlas. GetTextTexture
 * first sizes the result with CalculateTextSize and fills it with backgroundColor. It then writes
 * textColor for each glyph, using the alpha read from a readable copy of the atlas that
 * duplicateTexture makes. Spaces advance by spaceGap, '\n' drops one line height, and glyphs
 * stored rotated in the atlas are transposed back. The caller owns the returned texture.
 */
using UnityEngine;

public class TextToTexture {

	private const int TEXT_GAP = 2;
	private const int SPACE_GAP = 5;

	public Texture2D GetFontTexture(Font customFont)
	{
		Texture2D fontTexture = (Texture2D)customFont.material.mainTexture;
		return fontTexture;
	}

	public Texture2D GetTextTexture(Font customFont,string text,int textGap, int spaceGap,Color textColor,Color backgroundColor ){
		return GetTextTexture (customFont, text, 0, 0, 0, 0, textGap, spaceGap, textColor, backgroundColor);
	}

	public Texture2D GetTextTexture(Font customFont,string text,int width, int height,int drawOffsetX,int drawOffsetY, int textGap, int spaceGap,Color textColor,Color backgroundColor ){
		//get copy of fonttexture
		Texture2D fontTexture = (Texture2D)customFont.material.mainTexture;
		// The atlas is copied because GetPixels needs a readable texture; the copy is destroyed
		// before returning.
		Texture2D convertFontTexture = duplicateTexture (fontTexture);

		if (textGap <= 0)
			textGap = TEXT_GAP;
		if (spaceGap <= 0)
			spaceGap = SPACE_GAP;

		char[] texts;
		bool isRotate = false;

		int calcWith = width;
		int calcHeight = height;
		int calcSingleHeight = 0;
		int offsetX = 0;
		int currentHeight = 0;
		int maxMinY = 0;

		CalculateTextSize (customFont, text, textGap, spaceGap, convertFontTexture, out calcWith, out calcHeight, out calcSingleHeight, out maxMinY);

		//如果没有绘制内容则返回NULL
		if (calcWith == 0 || calcHeight == 0) {
			// Empty text gives zero width and height, and text made only of spaces has width but
			// zero height; both cases return null.
			UnityEngine.Object.Destroy (convertFontTexture);
			return null;
		}

		// A nonzero width or height passed in replaces the measured size, offsets included; the
		// short overload passes 0 for both, so its size is always measured.
		calcWith += drawOffsetX;
		calcHeight += drawOffsetY;

		//注意 宽度与高度返回要稍大一些，因为文字计算是以文字顶部到框体底部为依据的，有些文字会超出一些
		if(width!=0)
			calcWith = width;
		if (height != 0)
			calcHeight = height;

		Texture2D textTex = new Texture2D(calcWith, calcHeight, TextureFormat.ARGB32, true);
        textTex.name = "texture_text_to_Texture";
        Color[] blankArray = new Color[calcWith * calcHeight];

		//得到需要绘制的文字
		texts = text.ToCharArray ();
		// Drawing starts one line height below the top: three lines of height 20 give 60 pixels
		// and a first base of 40, and each '\n' lowers the base by 20.
		currentHeight = calcHeight - calcSingleHeight;

		for (int j = 0; j < blankArray.Length; j++) {
			blankArray [j] = backgroundColor;
		}
		textTex.SetPixels(blankArray);


		//绘制文字
		for (int i = 0; i < texts.Length; i++) {
			//如果为空格则进行相应的文字移动
			if (texts [i] == ' ') {
				offsetX += spaceGap;

			} else if (texts [i] == '\n') {

                offsetX = 0;
                currentHeight -= calcSingleHeight;

            } else {
				//进行普通文字绘制
				isRotate = false;
				CharacterInfo fontInfo;

				//一个文字一个处理

				//检测文字各个边界图像是否缺失（所有字体纹理里的信息+偏移量）
				customFont.GetCharacterInfo (texts [i], out fontInfo);
                //纹理宽度*相当于整个贴图左上X坐标=某个字的左上纹理边
                int tempX = (int)((convertFontTexture.width) * fontInfo.uvTopLeft.x);
                // Pixel bounds of the glyph in the atlas come from its UV corners; for example, u
                // from 0.25 to 0.3125 on a 256-wide atlas gives x 64 and an edge at 80, so a width
                // of 16 after the subtraction below.
                int tempY = (int)(convertFontTexture.height * fontInfo.uvTopLeft.y);
                int tempWidth = (int)(convertFontTexture.width * fontInfo.uvBottomRight.x);
                int tempHeight = (int)(convertFontTexture.height * fontInfo.uvBottomRight.y);

				// Reversed corners in X or Y mean the glyph is stored rotated in the atlas, so the
				// bounds are swapped and the glyph is drawn transposed.
				if (tempX > tempWidth) {
					//进行翻转操作
					int tempValueWidth = tempWidth;
					tempWidth = tempX;
					tempX = tempValueWidth;
					isRotate = true;
				}
				if (tempY > tempHeight) {
					//进行翻转操作
					int tempValueHeight = tempHeight;
					tempHeight = tempY;
					tempY = tempValueHeight;
					isRotate = true;
				}

				//还原真实的文字的宽高
				tempWidth -= tempX;
				tempHeight -= tempY;

                //获取像素信息 --文字3D模型里的纹理（从Y轴最底部，X轴最左侧开始向右取图）
                var originalPixels = convertFontTexture.GetPixels(tempX, tempY, tempWidth, tempHeight);

				//绘制文字像素，进行赋值

				//相对原点的偏移位置
				//1.加入纠正偏移量
				var finalCalcOffsetY = currentHeight-(-fontInfo.minY);

				//2. 文字坐标适配处理(注意UV坐标是左下角开始，贴图坐标是左上角开始。)//要知道文字贴图坐标原本是基于左上角的原点
				if (!isRotate) {//No turn
					// GetPixels returns rows bottom-up, and source row r is written tempHeight - r
					// pixels above the base, so row 0 lands highest. The base is currentHeight +
					// minY - maxMinY; since maxMinY is the deepest descent (zero or negative),
					// subtracting it lifts the text enough for the lowest descender.
					for (int j = (-1); j < tempHeight-1; j++) {
						for (int h = 0; h < tempWidth; h++) {
							//获取像素颜色
							var getPixel=new Color(textColor.r,textColor.g,textColor.b,originalPixels [((j+1) * tempWidth + h)].a);
							//过滤掉背景像素
							if (getPixel.a != 0) {
								//UV坐标Y轴向上为正，贴图坐标Y轴向下为正（这里纠正了坐标系不同的问题）
								textTex.SetPixel (drawOffsetX + offsetX + h,
									(tempHeight - j  - 1)-maxMinY+ finalCalcOffsetY+drawOffsetY,
									getPixel);
							}
						}
					}
				} else {
					// For a rotated glyph, source row j becomes column tempHeight - j and source
					// column h becomes row h.
					for (int j = 0; j < tempHeight; j++) {
						for (int h = 0; h < tempWidth; h++) {
							//获取像素颜色
							var getPixel=new Color(textColor.r,textColor.g,textColor.b,originalPixels [(j * tempWidth + h)].a);
							//过滤掉背景像素
							if (getPixel.a != 0) {
								textTex.SetPixel (drawOffsetX+offsetX + tempHeight - j,
									h -maxMinY+ finalCalcOffsetY+drawOffsetY,
									getPixel);
							}
						}
					}
				}

				//处理移动位置 需要根据是否旋转坐标系来进行衍化
				if (!isRotate)
					offsetX += tempWidth+textGap;
				else
					offsetX += tempHeight+textGap;

				textTex.Apply();
			}

		}

		UnityEngine.Object.Destroy (convertFontTexture);
		return textTex;
	}


	/// <summary>
	/// Measures without drawing. width is the widest line, and singleLineHeight is the largest
	/// glyph height plus the absolute value of its minY. height is singleLineHeight times the line
	/// count, and maxMinY is the lowest minY, never above 0. For example, two lines whose tallest
	/// glyph is 14 high with minY -4 give 18 and 36.
	/// </summary>
	public  void CalculateTextSize(Font customFont,string text,int textGap, int spaceGap,Texture2D convertFontTexture,
	out int width,out int height,out int singleLineHeight,out int maxMinY){

		bool isRotate = false;
		//换行单独处理
		bool isNewLine = false;

		int currentRow=1;
		int nextHeight=0;

		width = 0;
		height = 0;
		maxMinY = 0;
		singleLineHeight = 0;

		if (textGap <= 0)
			textGap = TEXT_GAP;
		if (spaceGap <= 0)
			spaceGap = SPACE_GAP;

		char[] texts;


        // With no texture passed in, a copy is made here and destroyed at the end; a texture
        // passed in stays with the caller.
        bool madeCopy = convertFontTexture == null;
        if(convertFontTexture==null){
            //还原整个图集
            var fontTexture = (Texture2D)customFont.material.mainTexture;
            convertFontTexture = duplicateTexture(fontTexture);
        }

        
        texts = text.ToCharArray ();
        for (int i = 0; i < texts.Length; i++) {
            
			// Spaces add spaceGap to the current line: to width for the first line, and to
			// nextHeight for each later one.
			if (texts [i] == ' ') {
				//只进行相应的空格操作
				if (currentRow > 1)
					nextHeight += spaceGap;
				else
					width += spaceGap;

			} else{
                //这里把遇到”\n“换行提前，并且做为普通文字处理
                if (texts [i] == '\n') {
                    //本行结束
                    if(nextHeight>width)
                        width = nextHeight;
                    // The finished line is kept in width if it is wider, then the counter
                    // restarts. The '\n' itself is not skipped: it goes through the glyph
                    // measurement below, and its width counts toward the new line.
                    nextHeight = 0;
                    //设置为换行
                    isNewLine = true;
                    currentRow += 1;
                }
                //进行纹理操作
                isRotate=false;
				CharacterInfo fontInfo;

				//一个文字一个处理

				//检测文字各个边界图像是否缺失（所有字体纹理里的信息+偏移量）
				customFont.GetCharacterInfo(texts[i],out fontInfo);
                //贴图宽度*贴图坐标左上角X=文字贴图左上角X坐标
                int tempX=(int)((convertFontTexture.width)*fontInfo.uvTopLeft.x);
                int tempY=(int)(convertFontTexture.height*fontInfo.uvTopLeft.y);
                int tempWidth = (int)(convertFontTexture.width * fontInfo.uvBottomRight.x);
                int tempHeight = (int)(convertFontTexture.height * fontInfo.uvBottomRight.y);

                if (tempX>tempWidth) {
					//进行翻转操作
					int tempValueWidth = tempWidth;
					tempWidth = tempX;
					tempX=tempValueWidth;
					isRotate=true;
				}
				if (tempY > tempHeight) {
					//进行翻转操作
					int tempValueHeight = tempHeight;
					tempHeight = tempY;
					tempY = tempValueHeight;
					isRotate=true;
				}

				//仅仅计算原始的字体的宽和高度，将来其他方法再对此进行处理
				tempWidth -= tempX;
				tempHeight -= tempY;

                //top max y
                if (fontInfo.minY < maxMinY)
                    maxMinY = fontInfo.minY;

                int  calcHeightNew= Mathf.Abs(fontInfo.minY);

				//进行文字的分解处理，不管换行否，都要视为横着的文字，不然就歪了
				if (!isRotate) {

					if (currentRow > 1) {
                        //换行新起一行
                        isNewLine = false;
                        nextHeight += tempWidth+textGap;
                    } else {
                        width+=tempWidth+textGap;
                    }
                    

					//矫正每个文字的左下坐标点和文字结束之间的空间（注意要使用矫正后的高度值，最大最小值可能各种设计，最大值会变小。）
					//矫正offset 方法的bug
					if (tempHeight + calcHeightNew > height)
					{
						height = tempHeight + calcHeightNew;
					}
				} else {

					if (currentRow > 1) {
						//换行新起一行
						isNewLine = false;
						nextHeight += tempHeight+textGap;
					} else {
						width+=tempHeight+textGap;
					}

					//坐标系已经变成反向了，所以诸不相同。
					if (tempWidth + calcHeightNew > height)
					{
						height = tempWidth + calcHeightNew;
					}
				}
			}

		}

        //为了获取整体其高度 才加次操作方法 不然没有实际意义
        //计算单行高度
        singleLineHeight = height;
        //计算最终总高度
        height = height * currentRow;

		//判断自动换行
		if(nextHeight>width)
			width = nextHeight;

		if (madeCopy)
			UnityEngine.Object.Destroy (convertFontTexture);
	}


    private Texture2D duplicateTexture(Texture2D source){
		// A GPU blit into a temporary RenderTexture lets the copy work even when the source is not
		// readable; ReadPixels then reads the active RenderTexture into a new Texture2D.
		RenderTexture tempData = RenderTexture.GetTemporary(source.width,source.height,0,RenderTextureFormat.Default,RenderTextureReadWrite.Linear);
		Graphics.Blit(source, tempData);
		RenderTexture previous = RenderTexture.active;
		RenderTexture.active = tempData;
		Texture2D result = new Texture2D(source.width,source.height);
        result.name = "TextToTextureTex";
		result.ReadPixels(new Rect(0f,0f,tempData.width,tempData.height),0,0);
		result.Apply();
		// Restoring the previous active RenderTexture and releasing the temporary one leaves other
		// rendering unaffected.
		RenderTexture.active = previous;
		RenderTexture.ReleaseTemporary(tempData);
		return result;
	}

}
