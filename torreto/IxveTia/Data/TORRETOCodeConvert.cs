/*
 * Encodes a string to Base64-style text and back. The bytes come from the platform's default code
 * page, and a custom 65-character alphabet replaces the standard one, so the output is not
 * interchangeable with Convert.ToBase64String. Both methods must keep the same alphabet order;
 * index 64 marks a padding position.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;

namespace torreto.IxveTia.Data
{
	public class TORRETOCodeConvert
	{
		public TORRETOCodeConvert()
		{}
 
		/// <summary>
		/// 对数据进行Base64编码
		/// </summary>
		/// <param name="sEncodeStr">需要编码的字符串</param>
		/// <returns>成功返回编码后的字符串</returns>
		public static string Base64Encode(string sEncodeStr)
		{
			int iPos;  
			char[] cBase64 = new char[]{
									'A', 'z', '0', 'B', 'y', '1', 'C', 'x', '2', 'D', 'w', '3',   
									'E', 'v', '4', 'F', 'u', '5', 'G', 't', '6', 'H', 's', '7',   
									'I', 'r', '8', 'J', 'q', '9', 'K', 'p', '+', 'L', 'o', '/',   
									'M', 'm', 'n', 'N', 'k', 'l', 'O', 'i', 'j', 'P', 'g', 'h',   
									'Q', 'e', 'f', 'R', 'c', 'd', 'S', 'a', 'b', 'T', 'Z', 'U',   
									'Y', 'V', 'X', 'W', '@'   
							};  

			byte byPadding=0;  
			// Encoding.Default is the system's default code page, so a string round-trips only
			// where the encoder and decoder share that code page.
			ArrayList byIn = new ArrayList(System.Text.Encoding.Default.GetBytes(sEncodeStr));   

			int iMin=byIn.Count; 
			int iInLoops=iMin/3;  
			int iPad;
			// Input is padded with zero bytes to a multiple of three. For 4 input bytes: iInLoops
			// is 1 and iPad is 1, so two zeros are added and iInLoops becomes 2, giving 8 output
			// characters.
			if ((iPad=iMin%3)>0)
			{
				for (iPos=0;iPos<3-iPad; iPos++)
				{
					byIn.Add(byPadding);
				}

				iInLoops++;   
			}

			StringBuilder sb = new StringBuilder(iInLoops*4);   
			for (iPos=0;iPos<iInLoops;iPos++)
			{ 
				byte[] m3 = new byte[3];   
				m3[0]  = (byte)byIn[iPos*3];  
				m3[1]  = (byte)byIn[iPos*3+1];  
				m3[2]  = (byte)byIn[iPos*3+2];  

				int[] m4 = new int[4];   
				// Each group of three bytes is split into four 6-bit indexes into the alphabet.
				m4[0]=m3[0]>>2;  
				m4[1]=(m3[0]&003)<<4 ^ m3[1]>>4;  

				// A second or third byte equal to 0 is written as index 64, the padding marker,
				// whether it came from padding or from the input.
				if (!m3[1].Equals(byPadding))  
				{  
					m4[2]=(m3[1]&0x0f)<<2 ^ m3[2]>>6;  
				}   
				else  
				{  
					m4[2]=64;  
				}

				if (!m3[2].Equals(byPadding))  
				{  
					m4[3] = m3[2]&0x3f;  
				}   
				else  
				{  
					m4[3] = 64;  
				}  

				sb.Append(cBase64[m4[0]]);   
				sb.Append(cBase64[m4[1]]);   
				sb.Append(cBase64[m4[2]]);   
				sb.Append(cBase64[m4[3]]);   
			} 
			return sb.ToString();   
		}
 
		/// <summary>
		/// 对Base64编码的字符串进行解码
		/// </summary>
		/// <param name="sBase64Str">需要解码的字符串</param>
		/// <param name="sDecodeStr">解码后的字符串</param>
		/// <param name="sInfo">解码过程的描述</param>
		/// <returns>成功返回true,不成功返回false</returns>
		public static bool Base64Decode(string sBase64Str,ref string sDecodeStr,ref string sInfo)
		{
			// Input must be a whole number of 4-character groups made only of characters the
			// pattern allows; otherwise sDecodeStr is emptied and false is returned.
			if (sBase64Str.Length%4!=0)   
			{
				sDecodeStr="";
				sInfo="包含不正确的编码，无法解码，请检查。";
				return false;   
			}

			if (!Regex.IsMatch(sBase64Str,"^[A-Z0-9/+@]*$",RegexOptions.IgnoreCase))   
			{
				sDecodeStr="";
				sInfo="包含不正确的编码，无法解码，请检查。";
				return false;   
			}

			int iPos; 
			string cBase64="Az0By1Cx2Dw3Ev4Fu5Gt6Hs7Ir8Jq9Kp+Lo/MmnNklOijPghQefRcdSabTZUYVXW@";    

			int iMin=sBase64Str.Length/4;   
			ArrayList al = new ArrayList(iMin*3);   

			char[] m = sBase64Str.ToCharArray();   
			for (iPos=0;iPos<iMin;iPos++)  
			{  
				byte[] m4 = new byte[4];   
				m4[0] = (byte)cBase64.IndexOf((m[iPos*4]));   
				m4[1]= (byte)cBase64.IndexOf((m[iPos*4+1]));  
				m4[2]= (byte)cBase64.IndexOf((m[iPos*4+2]));   
				m4[3]= (byte)cBase64.IndexOf((m[iPos*4+3]));  
				byte[] m3 = new byte[3];  
				m3[0] = (byte)(m4[0]<<2 ^ (m4[1] & 0x30) >>4); 
				if (m4[2]!=64)   
				{    
					m3[1] = (byte)(m4[1]<<4 ^ (m4[2] & 0x3c) >>2);   
				}   
				else   
				{    
					m3[2] = 0;   
				}   
				if (m4[3]!=64)   
				{    
					m3[2] = (byte)(m4[2]<<6 ^ m4[3]);   
				}   
				else   
				{    
					m3[2] = 0;   
				} 
				al.Add(m3[0]);  
				// Bytes that decode to 0 are left out rather than added, which is how padding
				// positions are removed from the output.
				if (m3[1]!=0)  
				{   
					al.Add(m3[1]);  
				} 
				if (m3[2]!=0)  
				{   
					al.Add(m3[2]);  
				}
			} 
			byte[] by = (byte[])al.ToArray(System.Type.GetType("System.Byte")); 

			sDecodeStr = System.Text.Encoding.Default.GetString(by);
			return true; 
		}
	}
}
