/*
 * Builds noisy solid-colour textures, pixel arrays and PNG bytes. Each pixel starts from a base
 * colour, shifts each channel by its own random amount within plus or minus cVar, then shifts all
 * three channels by one shared random amount within plus or minus shadowVariation. The int
 * overloads take channels in 0 to 255 and scale them down, while the float ones take 0 to 1 colour
 * units directly. Textures are applied before they are returned, so callers can use them at once.
 */
using UnityEngine;

public static class DefaultTextures {
	//width and height will always be the same
	public static Texture2D getTexture(int size, int red, int green, int blue, int alpha, int cVar, int shadowVariation) {
		Texture2D output = new Texture2D(size, size, TextureFormat.RGBA32, false);
		for(int x = 0; x < size; x++) {
			for(int y = 0; y < size; y++) {
				// The shared shade shift moves all channels together, so pixels differ in
				// brightness as well as hue; the int Random.Range excludes its upper bound, so the
				// shift runs from -shadowVariation to shadowVariation - 1.
				int sVar = Random.Range(-shadowVariation, shadowVariation);
				Vector3 color3 = new Vector3(Random.Range(red - cVar, red + cVar) + sVar, Random.Range(green - cVar, green + cVar) + sVar, Random.Range(blue - cVar, blue + cVar) + sVar);
				// Channels are given in 0 to 255 and scaled to 0 to 1 colour units, e.g. (200, 50, 50)
				// becomes about (0.78, 0.2, 0.2).
				Vector3 color4 = color3 / 255f;
				output.SetPixel(x, y, new Color(color4.x, color4.y, color4.z));
			}
		}
		// Point filtering keeps each random pixel a hard-edged square when the texture is
		// magnified, and Repeat lets the texture tile.
		output.filterMode = FilterMode.Point;
		output.wrapMode = TextureWrapMode.Repeat;
		output.Apply();
		return output;
	}

	//this method has floats
	public static Texture2D getTexture(int size, float red, float green, float blue, float alpha, float cVar, float shadowVariation) {
		Texture2D output = new Texture2D(size, size, TextureFormat.RGBA32, false);
		for(int x = 0; x < size; x++) {
			for(int y = 0; y < size; y++) {
				float sVar = Random.Range(-shadowVariation, shadowVariation);
				Vector3 color3 = new Vector3(Random.Range(red - cVar, red + cVar) + sVar, Random.Range(green - cVar, green + cVar) + sVar, Random.Range(blue - cVar, blue + cVar) + sVar);
				// Values go straight into Color, so the base and the variation must already be in
				// 0 to 1 units; for example, red 0.2 with cVar 0.05 gives 0.15 to 0.25 before the
				// shade shift.
				output.SetPixel(x, y, new Color(color3.x, color3.y, color3.z));
			}
		}
		output.filterMode = FilterMode.Trilinear;
		output.wrapMode = TextureWrapMode.Repeat;

		output.Apply();
		return output;
	}

	public static Texture2D getTexture(int width, int height, float red, float green, float blue, float alpha, float cVar, float shadowVariation) {
		Texture2D output = new Texture2D(width, height, TextureFormat.RGBA32, false);
		for(int x = 0; x < width; x++) {
			for(int y = 0; y < height; y++) {
				float sVar = Random.Range(-shadowVariation, shadowVariation);
				Vector3 color3 = new Vector3( Random.Range(red - cVar, red + cVar) + sVar, Random.Range(green - cVar, green + cVar) + sVar, Random.Range(blue - cVar, blue + cVar) + sVar);
				output.SetPixel(x, y, new Color(color3.x, color3.y, color3.z));
			}
		}
		output.filterMode = FilterMode.Trilinear;
		output.wrapMode = TextureWrapMode.Repeat;
		output.Apply();
		return output;
	}

	public static Color[,] getPixels(int xSize, int ySize, float red, float green, float blue, float alpha, float cVar, float shadowVariation) {
		Color[,] output = new Color[xSize ,ySize];
		for(int x = 0; x < xSize; x++) {
			for(int y = 0; y < ySize; y++) {
				float sVar = Random.Range(-shadowVariation, shadowVariation);
				Vector3 color3 = new Vector3(Random.Range(red - cVar, red + cVar) + sVar, Random.Range(green - cVar, green + cVar) + sVar, Random.Range(blue - cVar, blue + cVar) + sVar);
				// Unlike the texture overloads, this passes alpha into each Color and only fills
				// an array indexed [x, y], leaving any texture upload to the caller.
				output[x, y] = new Color(color3.x, color3.y, color3.z, alpha);
			}
		}
		return output;
	}
	//generate and return the sample texture as an array of bytes if you want to save it as a png somewhere
	public static byte[] savePNGTexture2D(int size, int red, int green, int blue, int alpha, int cVar, int shadowVariation) {

		Texture2D output = new Texture2D(size, size, TextureFormat.RGBA32, false);
		for(int x = 0; x < size; x++) {
			for(int y = 0; y < size; y++) {
				int sVar = Random.Range(-shadowVariation, shadowVariation);
				Vector3 color3 = new Vector3(Random.Range(red - cVar, red + cVar) + sVar, Random.Range(green - cVar, green + cVar) + sVar, Random.Range(blue - cVar, blue + cVar) + sVar);
				Vector3 color4 = color3 / 255f;
				output.SetPixel(x, y, new Color(color4.x, color4.y, color4.z));
			}
		}
		output.filterMode = FilterMode.Point;
		// Clamp is used instead of Repeat here, since the texture is built only to be encoded as
		// PNG bytes.
		output.wrapMode = TextureWrapMode.Clamp;
		output.Apply();
		return output.EncodeToPNG();
	}
}
