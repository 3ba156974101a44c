/*
 * Packs integers into a buffer that stores one bit per byte, turns that buffer into text of 64
 * symbols and back, and converts byte arrays to and from hex. Callers create a BITSTREAM_T and
 * append fields with AddToStream, using widths such as the FMT_ENC_ constants.
 * MakeEncodedStringFromBitStream then cuts the bits into 6-bit chunks and maps each chunk to a
 * character. CreateBitStreamFromText rebuilds the bit buffer from such text. ExtractFromStream
 * then reads fields back through iPtr, so they must be read in the same order and widths they were
 * written.
 */
using UnityEngine;

	public class BitStreamTextEncoding {
		public static int FMT_ENC_EFmtLocVertical = 3;
		public static int FMT_ENC_EFmtLocHorizontal = 3;
		public static int FMT_ENC_EFmtOverlapType = 2;
		public static int FMT_ENC_EFmtAttDefLineV1 = 2;
		public static int FMT_ENC_EFmtAttDefLine = 3;
		public static int FMT_ENC_VirticalDist = 7;
		public static int FMT_ENC_HundredFloat =7;
		
		public static int FMT_ENC_DetailTacticOption = 4;
		public static int FMT_ENC_INT = 4;
		public static int FMT_ENC_KeyPlayerIndex = 32;
		
		public static int FMT_ENC_AutoChangeEnabled = 2;
		public static int FMT_ENC_AutoChangeOption = 6;
	
	
		/// <summary>
		/// acbuf holds one bit (0 or 1) per byte, so iSizeBuf and iCount count bits; iPtr is the
		/// read position and acTextEncoded is the last encoded text.
		/// </summary>
		public class BITSTREAM_T{
			public int iCount;
			public int iSizeBuf;
			public int iPtr;
			public byte[]	acbuf;
			public byte[]	acTextEncoded;
		}
	
	
	
		static byte[]	BstCharSetStart = {(byte)'0', (byte)'A',(byte)'a', (byte)'+'};
		/// <summary>
		/// Four contiguous character runs give 64 symbols: digits map to 0-9, uppercase to 10-35,
		/// lowercase to 36-61, and '+' and the character after it to 62-63.
		/// </summary>
		static byte[]  BstCharSetLen = {10, 26, 26, 2};
		static byte BST_ERRCHAR = (byte)'?';
		static byte BST_ENCODING_NBITS = 6;
		
	
		static int BST_NCHARSET() {return BstCharSetStart.Length;}
		
		
	
		public static int CharToDecodedValue(byte c) {
			int 	i;
			int		iStart = 0;
			for(i=0; i<BST_NCHARSET(); i++)
			{
				// 주어진 문자가 해당 Set 구간에 속하는 지 체크하고, 그렇다면 그 Index 를 Return 한다. 
				if(c >= BstCharSetStart[i] && c < BstCharSetStart[i] + BstCharSetLen[i])
				{
					// For example, 'b' lies in the third run, so it gives 'b'-'a'+36 = 37.
					return (c - BstCharSetStart[i] + iStart);
				}
				// 해당 문자가 현재 Set 에 속하지 않는다면 다음 Set 범위를 체크하기 위해, 
				// 현재 Set 의 개수만큼 Index 를 더한다. 
				iStart += BstCharSetLen[i];
			}
			// A character outside all runs gives -1.
			return -1;
		}
	
		public static byte ValueToEncodedChar(int v) {
			int 	i;
			int		iStart = 0;
			
			for(i=0; i<BST_NCHARSET();i++)
			{
				// Walks the same runs: for 37, the checks against 10 and 26 fail and iStart
				// reaches 36, then 1 < 26 gives 'a'+1 = 'b'; values above 63 give BST_ERRCHAR.
				if((v - iStart) < BstCharSetLen[i])
				{
					return (byte)(BstCharSetStart[i] + (byte)(v - iStart));
				}
				iStart += BstCharSetLen[i];
			}
			return BST_ERRCHAR;
		}
		
		public static BITSTREAM_T BitStream_Create(int maxStreamLen)
		{
			BITSTREAM_T bst = new BITSTREAM_T();
			bst.acbuf = new byte[maxStreamLen];
			bst.iSizeBuf = maxStreamLen;
			return bst;
		}
	
		public static void BitStream_Destroy(BITSTREAM_T bst)
		{
			if(bst != null)
			{
				if(bst.acbuf != null){
					bst.acbuf = null;
				}
				
				if(bst.acTextEncoded != null)
				{
					bst.acTextEncoded = null;
				}
				bst = null;
			}
		}
	
		static public void BitStream_ResetInputStream(BITSTREAM_T bst)
		{
			bst.iPtr = 0;
		}
	
		static public bool BitStream_AddToStream(BITSTREAM_T bst, int iValue, int iBits)
		{
			// Fails without writing anything when the bits would not fit.
			if(bst.iCount + iBits > bst.iSizeBuf)
			{
				return false;
			}
		
			uint	uiMask;
			int		i;
			// Shifting left then right keeps only the low iBits bits; for example, 5 with 3 bits
			// stays 5 and is stored as 1,0,1, most significant bit first.
			uiMask = (uint)iValue << (32-iBits);
			uiMask >>= (32-iBits);
		
			for(i=0 ; i<iBits ; i++)
			{
				bst.acbuf[(bst.iCount)++] = (byte)((uiMask >> (iBits-i-1)) & 0x1);
			}
		
			return true;
		}
		
		static public bool BitStream_ExtractFromStream(BITSTREAM_T bst, ref int iValue, int iBits)
		{
			// Returns false only when nothing is left to read.
			if(bst.iCount == bst.iPtr )
			{
				// 추출에 실패했음. 
				return false;
			}
			
			iValue = 0;
			int	i;
			for(i=0 ; i<iBits ; i++)
			{
				// If the stream ends mid-field, the bits read so far stay in the high positions
				// and the call still reports success; the next call then returns false.
				if(bst.iCount == bst.iPtr)
				{
					//추출에 실패 했음. 
					return true;
				}
				
				iValue = iValue + (bst.acbuf[(bst.iPtr)++] << (iBits -i -1) );
			}
			
			return true;
		}
		
		static public byte[] BitStream_MakeEncodedStringFromBitStream(BITSTREAM_T bst)
		{
			int		iValue = 0;
			int		iLenEncodedMax, iNum = 0;
			int		iCurrentIndex = 0;
			
			// Encoding always reads from the first bit, whatever earlier extraction did.
			BitStream_ResetInputStream(bst);							
			// 6 비트 단위로 인코딩하는 것이므로 (비트 수 / 6)올림 을 해서 배열을 만든다. 
			iLenEncodedMax = bst.iCount / BST_ENCODING_NBITS;
			// For example, 13 bits give 2 full chunks plus 1, so 3 characters, and one extra byte
			// is added for the terminating zero.
			if(bst.iCount % BST_ENCODING_NBITS != 0) iLenEncodedMax++;
			
			if(bst.acTextEncoded != null)
			{
				bst.acTextEncoded = null;
			}
			bst.acTextEncoded = new byte[iLenEncodedMax + 1];
				
			while(BitStream_ExtractFromStream(bst, ref iValue, BST_ENCODING_NBITS))
			{
				bst.acTextEncoded[iCurrentIndex++] = ValueToEncodedChar(iValue);
			}
				
			// NULL Terminated String									
			bst.acTextEncoded[iCurrentIndex] = 0;
			return bst.acTextEncoded;
		}
		
		static public BITSTREAM_T BitStream_CreateBitStreamFromText(byte[] text)
		{
			int		i;
			int		iStreamLen, x, iLength;
			
			iLength = text.Length;
			// Each character yields exactly 6 bits, so the buffer is sized to hold all of them.
			iStreamLen = iLength*BST_ENCODING_NBITS;
			
			BITSTREAM_T bst = BitStream_Create(iStreamLen);		// 바이트 비트 스트림 작성 
			for(i=0; i<iLength; i++)
			{
				 x = CharToDecodedValue(text[i]);
				BitStream_AddToStream(bst, x, BST_ENCODING_NBITS);
			}
			
			return bst;
		}		
		
		static public int HexCharToInt(byte hexChar)
		{
			if( hexChar >= 48 && hexChar <= 57)
			{
				return hexChar - 48;
			}
			else if( hexChar >= 65 && hexChar <= 70)
			{
				return 10 + hexChar - 65;
			}
			else if( hexChar >= 97 && hexChar <= 102)
			{
				return 10 + hexChar - 97;
			}
			else
			{
				// Characters that are not hex digits decode as 0.
				return 0;
			}
		}
		
		/// <summary>
		/// Writes two lowercase hex digits per byte. textBuf must hold at least dataLen*2 bytes.
		/// A final zero is written after the last hex digit when textBuf has room for it.
		/// </summary>
		static public void HexEncoding(ref byte[] textBuf, byte[] data, int dataLen)
		{
			byte[] byteData = data;
			int dataBufferIndex = 0;
			for(dataBufferIndex = 0; dataBufferIndex < dataLen; dataBufferIndex++)
			{
				string sHex = byteData[dataBufferIndex].ToString("x2");
				textBuf[dataBufferIndex*2] = (byte)(sHex.ToCharArray()[0]);
				textBuf[dataBufferIndex*2+1] = (byte)(sHex.ToCharArray()[1]);
			}
			if(dataBufferIndex*2 < textBuf.Length) textBuf[dataBufferIndex*2] = 0;
		}
		
		static public void HexDecoding(ref byte[] data, byte[] textBuf, int textLen)
		{
			byte[] byteData = data;
			// Writes textLen/2 bytes into data, high nibble first; an odd last character is
			// ignored.
			for(int i = 0; i < textLen / 2; i++)
			{
				byteData[i] = (byte)(HexCharToInt(textBuf[i*2])*16 + HexCharToInt(textBuf[i*2+1]));
			}
		}
		
	}
