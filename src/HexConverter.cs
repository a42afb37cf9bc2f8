using UnityEngine;

[System.Serializable]
public class HexConverter : MonoBehaviour {
    // This function converts a decimal to hexadecimal   
    public static string GetHex( int
	 @decimal) {   
        string hexAlphabets = "0123456789ABCDEF";   
        return "" +   hexAlphabets[@decimal];   
    }   
    // This function converts a hex to a decimal value   
    public static int HexToInt( char hexChar) {   
        string hexAlphabets = "" +   
        hexChar;   
        switch (hexAlphabets)   
        {   
            case "0": { return 0; }   
            case "1": { return 1; }   
            case "2": { return 2; }   
            case "3": { return 3; }   
            case "4": { return 4; }   
            case "5": { return 5; }   
            case "6": { return 6; }   
            case "7": { return 7; }   
            case "8": { return 8; }   
            case "9": { return 9; }   
            case "A": { return 10; }   
            case "B": { return 11; }   
            case "C": { return 12; }   
            case "D": { return 13; }   
            case "E": { return 14; }   
            case "F": { return 15; }   
        }   
        return 0;   
    }   
    // This function converts an array of color (RGB) values to a hexadecimal color value   
    public static string RGBToHex( Color color) {				// Color will be like : 0.7 0.5 0.54						
		float R = Mathf.Round(color.r * 255);   
        float G = Mathf.Round(color.g * 255);   
        float B = Mathf.Round(color.b * 255);
		
        string R1 = GetHex((int)Mathf.Floor(R / 16));   
        string R2 = GetHex((int)Mathf.Round(R % 16));   
        string G1 = GetHex((int)Mathf.Floor(G / 16));   
        string G2 = GetHex((int)Mathf.Round(G % 16));   
        string B1 = GetHex((int)Mathf.Floor(B / 16));   
        string B2 = GetHex((int)Mathf.Round(B % 16));
		
        return R1 + R2 + G1 + G2 + B1 + B2;   
    }   
    // This function converts a hexadecimal color value to an array of color (RGB) values   
    public static Color HexToRGB( string color) {   			// color = string
		float R1,R2,G1,G2,B1,B2;
		Color ret = new Color();
		
		R1 = HexToInt(color[1]);   
        R2 = HexToInt(color[0]);   
        R2 = R2 * 16;   
        G1 = HexToInt(color[3]);   
        G2 = HexToInt(color[2]);   
        G2 = G2 * 16;   
        B1 = HexToInt(color[5]);   
        B2 = HexToInt(color[4]);   
        B2 = B2 * 16;   
		
        // The float literal 255 keeps the division fractional.
        float R = (R1 + R2) / 255;   
        float G = (G1 + G2) / 255;   
        float B = (B1 + B2) / 255;
		
		ret.r = R;
		ret.g = G;
		ret.b = B;
		ret.a = 1.0f;
        return ret;   
    }   
}
