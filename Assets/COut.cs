using System;
using System.Text;
using System.IO;

/// <summary>
/// 원배열형 데이타 적제 클래스
/// </summary>
public class COut
{
    /// <summary>
    /// 메모리 스트림
    /// </summary>
    MemoryStream _stream;
    /// <summary>
    /// 이진 쓰기 클래스
    /// </summary>
    BinaryWriter _writer;
    /// <summary>
    /// 코드 페이지
    /// </summary>
    System.Text.Encoding _encoder = System.Text.Encoding.GetEncoding("utf-8");

    /// <summary>
    /// 기본 버퍼 사이즈를 이용한 생성자
    /// </summary>
    public COut()
    {
        //////////////////////////////////////////////////////////////////////////
        //	기본 버퍼 사이즈를 이용한 생성자
        //////////////////////////////////////////////////////////////////////////
        _stream = new MemoryStream();
        _writer = new BinaryWriter(_stream);
    }

    /// <summary>
    /// 지정했던 버퍼 사이즈를 이용한 생성자
    /// </summary>
    /// <param name="lBuffSize"></param>
    public COut(int lBuffSize)
    {
        //////////////////////////////////////////////////////////////////////////
        //	지정했던 버퍼 사이즈를 이용한 생성자
        //	INPUT
        //		lBuffSize : 버퍼 사이즈
        //////////////////////////////////////////////////////////////////////////
        _stream = new MemoryStream(lBuffSize);
        _writer = new BinaryWriter(_stream);
    }

    public static System.Text.ASCIIEncoding _encodingAscii = new ASCIIEncoding();

    //******************************************************
    // Utf-8 string encoding
    //******************************************************	
    public static System.Text.UTF8Encoding _encodingUTF8 = new UTF8Encoding();

    /// <summary>
    /// Current position of the seek pointer
    /// </summary>
    public int Seek
    {
        // Position is a long; the cast assumes a packet never grows past int.MaxValue bytes.
        get { return (int)_stream.Position; }
        // Moving the position back does not shrink Length, so later writes overwrite earlier bytes
        // in place.
        set { _stream.Position = value; }
    }

    /// <summary>
    /// 버퍼의 배열 갯수를 리턴한다.
    /// </summary>
    public int Length
    {
        // Length is the furthest byte ever written, which can be larger than Seek after ResetSeek
        // or after setting Seek backwards.
        get { return (int)_stream.Length; }
    }


    /// <summary>
    /// 보낼 버퍼를 바이트 배열로 리턴한다. (스트림 버퍼의 포지션 만큼)
    /// </summary>
    /// <returns>변환된 바이트 배열</returns>
	public byte[] ToArray()
	{
        //////////////////////////////////////////////////////////////////////////
        //	보낼 버퍼를 바이트 배열로 리턴한다.
        //	OUTPUT
        //		리턴 타입 byte[] : 변환된 바이트 배열
        //////////////////////////////////////////////////////////////////////////
		byte[] temp1	= new byte[Seek];
		// Copies only the bytes before the current position, so anything written past Seek (for
		// example after moving it back with ResetSeek) is left out. GetBuffer returns the stream's
		// internal array without trimming.
		Buffer.BlockCopy(_stream.GetBuffer(), 0, temp1, 0, Seek);

		return temp1;
	}
	
    /// <summary>
    /// 보낼 버퍼를 바이트 배열로 리턴한다. (스트림 버퍼의 전체)
    /// </summary>
    /// <param name="iSize">전체 배열 사이즈</param>
    /// <returns>변환된 바이트 배열</returns>
	public byte[] ToArray( int iSize )
	{
        //////////////////////////////////////////////////////////////////////////
        //	보낼 버퍼를 바이트 배열로 리턴한다. (스트림 버퍼의 전체)
        //	INPUT
        //		iSize : 전체 배열 사이즈
        //	OUTPUT
        //		리턴 타입 byte[] : 변환된 바이트 배열
        //////////////////////////////////////////////////////////////////////////
		byte[] temp1	= new byte[iSize];
		// Copies iSize bytes from the start of the internal buffer whatever the position is. iSize
		// must not exceed the buffer's capacity, or BlockCopy throws.
		Buffer.BlockCopy(_stream.GetBuffer(), 0, temp1, 0, iSize);
		
		return temp1;
	}

    /// <summary>
    /// 버퍼의 포지션을 첫번째(0) 위치로 설정
    /// </summary>
    public void ResetSeek()
	{
        //////////////////////////////////////////////////////////////////////////
        //	버퍼의 포지션을 첫번째(0) 위치로 설정
        //////////////////////////////////////////////////////////////////////////
		_stream.Position = (long)0;
	}

    /// <summary>
    /// 버퍼 상태 확인
    /// </summary>
    /// <returns>버퍼 상태 확인</returns>
	public bool IsValid()
	{
        //////////////////////////////////////////////////////////////////////////
        //	버퍼 상태 확인
        //	OUTPUT
        //		리턴 타입 bool : 버퍼 상태 확인
        //////////////////////////////////////////////////////////////////////////
		return true;
	}

    /// <summary>
    /// 문자열을 Ascii 버퍼로 변환
    /// </summary>
    /// <param name="str">변환할 문자열</param>
    /// <returns>변환된 바이트 배열</returns>
    public static byte[] StringToByte(string str)
    {
        // Characters outside ASCII are each encoded as one replacement byte, so the byte count
        // equals the character count.
        byte[] nb = _encodingAscii.GetBytes(str);
        return nb;
    }

    //******************************************************
    // Convert a string to a byte array in Utf-8
    //******************************************************
    public static byte[] StringToByteUTF8(string str)
    {
        // UTF-8 takes one to four bytes per character, so this count can be larger than
        // str.Length; for example, a two-character string of non-ASCII Hangul gives 6 bytes.
        byte[] nb = _encodingUTF8.GetBytes(str);
        return nb;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddBool(bool arg)
    {
        Push(arg);
        return this;
    }
    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddByte(byte arg)
    {
        Push(arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddShort(short arg)
    {
        Push(arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddInt(int arg)
    {
        Push(arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddInt64(Int64 arg)
    {
        Push(arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddUshort(ushort arg)
    {
        Push(arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddUint(uint arg)
    {
        Push(arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddUint64(UInt64 arg)
    {
        Push(arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddFloat(float arg)
    {
        Push(arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddDouble(double arg)
    {
        Push(arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddBytes(byte[] arg)
    {
        Push(arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="iLength">적제할 값 길이</param>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddBytes(int iLength, byte[] arg)
    {
        Push(iLength, arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddChars(char[] arg)
    {
        Push(arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="iLength">적제할 값 길이</param>
    /// <param name="arg">적제할 값</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddChars(int iLength, char[] arg)
    {
        Push(iLength, arg);
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="codepage">코드페이지</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddString(string arg, string codepage = "utf-8")
    {
        // The prefix is the UTF-8 byte count, not the character count. Push(string) below always
        // encodes with _encoder, which is UTF-8 whatever codepage is passed, so the prefix matches
        // the bytes written.
        int n = StringToByteUTF8(arg).Length;
        Push(n);

		// An empty string is written as the 4-byte zero prefix alone, with no body.
		if ( n != 0 )
		{
			Push(arg, codepage);
		}

        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="codepage">코드페이지</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut AddStringZero(string arg, string codepage = "utf-8")
    {
        // The length is measured with the UTF-8 encoder, the same as the body, so the prefix
        // matches the bytes that follow.
        int n = StringToByteUTF8(arg).Length + 1; //Length of the string plus one for the Zero termination character
        // An empty string gets a prefix of 0 and no terminator, rather than a prefix of 1 followed
        // by a lone zero byte.
        if (n == 1)
            n = 0; //Send that string is empty

        Push(n);

        if (n != 0)
        {
            Push(arg, codepage);
            // The terminator is written after the body and counted in n. For example, "abc" is
            // written as prefix 4, then 'a','b','c',0.
            Push((byte)0); //Zero termination  
        }
		
        return this;
    }


    
    //
    //들어오는 값에 따라 스트리밍함
    //

	/// <summary>
	/// 버퍼에 값을 적제
	/// </summary>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( bool arg )
	{
		_writer.Write(arg);
		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( byte arg )
	{
		_writer.Write(arg);
		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( short arg )
	{
		// The wire format is little-endian. On a big-endian host the value is swapped before
		// BitConverter, which writes in host order, so the bytes come out low byte first either
		// way.
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapInt16(arg);
		}
		byte[] temp1	= BitConverter.GetBytes(arg);
	
		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( int arg )
	{
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapInt32(arg);
		}
		byte[] temp1	= BitConverter.GetBytes(arg);
	
		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( Int64 arg )
	{
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapInt64(arg);
		}
		byte[] temp1	= BitConverter.GetBytes(arg);
	
		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( ushort arg )
	{
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapUInt16(arg);
		}
		byte[] temp1	= BitConverter.GetBytes(arg);
	
		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( uint arg )
	{
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapUInt32(arg);
		}
		byte[] temp1	= BitConverter.GetBytes(arg);
	
		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( UInt64 arg )
	{
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapUInt64(arg);
		}
		byte[] temp1	= BitConverter.GetBytes(arg);
	
		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( float arg )
	{
		// Floats are swapped by reversing their bytes, because the NetEndian swap calls used for
		// integers are only shown taking integer types.
		if( NetEndian.IsBigEndian )
		{
			byte[] array	= BitConverter.GetBytes(arg);
			System.Array.Reverse( array );
			arg				= BitConverter.ToSingle( array, 0 );
		}

		byte[] temp1	= BitConverter.GetBytes(arg);
	
		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( double arg )
	{
		if( NetEndian.IsBigEndian )
		{
			byte[] array	= BitConverter.GetBytes(arg);
			System.Array.Reverse( array );
			arg				= BitConverter.ToDouble( array, 0 );
		}

		byte[] temp1	= BitConverter.GetBytes(arg);
	
		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( byte[] arg )
	{
		// The caller's array is copied first, so reversing the copy on a big-endian host leaves
		// the caller's data untouched.
		byte[] temp1	= new byte[arg.Length];
		Buffer.BlockCopy( arg, 0, temp1, 0, arg.Length );

		if( NetEndian.IsBigEndian )
		{
			System.Array.Reverse( temp1 );
		}
		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="iLength">크기</param>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( UInt32 iLength, byte[] arg )
	{
		// The length is written by BinaryWriter.Write(uint), which is always little-endian, so it
		// needs no swap here.
		_writer.Write( iLength );

		if( NetEndian.IsBigEndian )
		{
			// On a big-endian host this reverses the caller's array in place, so the caller sees
			// its bytes in reversed order after the call.
			System.Array.Reverse( arg );
		}        
		// Only the first iLength bytes of arg are written. iLength larger than arg.Length throws.
		_writer.Write(arg, 0, (int)iLength);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="iLength">크기</param>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( int iLength, byte[] arg )
	{
		// A negative iLength becomes a very large uint, and the write of the body then fails.
		return Push( (UInt32)iLength, arg );
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( char[] arg )
	{
		byte[] temp1	= new byte[arg.Length * sizeof(char)];
		// BlockCopy counts bytes, and a char is two bytes, so the byte count is twice the number
		// of characters.
		Buffer.BlockCopy( arg, 0, temp1, 0, temp1.Length );

		if( NetEndian.IsBigEndian )
		{
			System.Array.Reverse( temp1 );
		}
        _writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="iLength">크기</param>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( UInt32 iLength, char[] arg )
	{
		// BinaryWriter.Write(char[], int, int) encodes the characters with the writer's encoding
		// (UTF-8 by default), so the prefix is the byte count of the first iLength characters.
		_writer.Write( _encoder.GetByteCount( arg, 0, (int)iLength ) );

		if( NetEndian.IsBigEndian )
		{
			System.Array.Reverse( arg );
		}        
		_writer.Write(arg, 0, (int)iLength);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="iLength">크기</param>
	/// <param name="arg">적제할 값</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( int iLength, char[] arg )
	{
		return Push( (UInt32)iLength, arg );
	}

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="codepage">코드페이지</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut Push( string arg, string codepage = "utf-8")
    {
        // The codepage parameter is not used; _encoder is always UTF-8.
        byte[] temp1 = _encoder.GetBytes(arg);

        if (NetEndian.IsBigEndian)
        {
            byte[] buffer = new byte[temp1.Length];

            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = temp1[i];
            }

            temp1 = buffer;
        }
        _writer.Write(temp1);

        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="iLength">크기</param>
    /// <param name="arg">적제할 값</param>
    /// <param name="codepage">코드페이지</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut Push( UInt32 iLength, string arg, string codepage = "utf-8")
    {
        byte[] temp1 = _encoder.GetBytes(arg);
		
        if (NetEndian.IsBigEndian)
        {
            byte[] buffer = new byte[temp1.Length];
			
            for (int i = 0; i < buffer.Length; ++i)
            {
                buffer[i] = temp1[i];
            }
            temp1 = buffer;
        }
        // The prefix is iLength as given, not the encoded byte count, so the caller must pass the
        // UTF-8 length for a reader to find the end.
        _writer.Write(iLength);
        _writer.Write(temp1);
		
        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="iLength">크기</param>
    /// <param name="arg">적제할 값</param>
    /// <param name="codepage">코드페이지</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut Push( int iLength, string arg, string codepage = "utf-8")
    {
        return Push((UInt32)iLength, arg, codepage);
    }

    //
    //들어오는 값에 따라 스트리밍함
    //

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( bool arg, out int iRetPos )
	{
		byte[] temp1	= new byte[1];
		temp1[0]		= arg == true ? (byte)1 : (byte)0;
		// The returned position is where this value starts, so it can later be passed to Replace
		// to overwrite it, for example to fill in a size or count once it is known.
		iRetPos			= (int)_stream.Position;

		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
    public COut Push( byte arg, out int iRetPos )
	{
		byte[] temp1	= new byte[1];
		temp1[0]		= arg;
		iRetPos			= (int)_stream.Position;

		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
	public COut Push( short arg, out int iRetPos )
	{
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapInt16(arg);
		}
		byte[] temp1	= BitConverter.GetBytes(arg);
		iRetPos			= (int)_stream.Position;

		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
	public COut Push( int arg, out int iRetPos )
	{
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapInt32(arg);
		}
		byte[] temp1	= BitConverter.GetBytes(arg);
		iRetPos			= (int)_stream.Position;

		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
	public COut Push( Int64 arg, out int iRetPos )
	{
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapInt64(arg);
		}
		byte[] temp1	= BitConverter.GetBytes(arg);
		iRetPos			= (int)_stream.Position;

		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
	public COut Push( ushort arg, out int iRetPos )
	{
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapUInt16(arg);
		}
		byte[] temp1	= BitConverter.GetBytes(arg);
		iRetPos			= (int)_stream.Position;

		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
	public COut Push( uint arg, out int iRetPos )
	{
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapUInt32(arg);
		}
		byte[] temp1	= BitConverter.GetBytes(arg);
		iRetPos			= (int)_stream.Position;

		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
	public COut Push( UInt64 arg, out int iRetPos )
	{
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapUInt64(arg);
		}
		byte[] temp1	= BitConverter.GetBytes(arg);
		iRetPos			= (int)_stream.Position;

		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
	public COut Push( float arg, out int iRetPos )
	{
		if( NetEndian.IsBigEndian )
		{
			byte[] array	= BitConverter.GetBytes(arg);
			System.Array.Reverse( array );
			arg				= BitConverter.ToSingle( array, 0 );
		}

		byte[] temp1	= BitConverter.GetBytes(arg);
		
		// As with the integer overloads, the position here is taken before the write, so it
		// points at the start of the float.
		iRetPos			= (int)_stream.Position;
		_writer.Write(temp1);
		
		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
	public COut Push( double arg, out int iRetPos )
	{
		if( NetEndian.IsBigEndian )
		{
			byte[] array	= BitConverter.GetBytes(arg);
			System.Array.Reverse( array );
			arg				= BitConverter.ToDouble( array, 0 );
		}

		byte[] temp1	= BitConverter.GetBytes(arg);
		
		// As with float, this is the position of the start of the 8 bytes.
		iRetPos			= (int)_stream.Position;
		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
	public COut Push( byte[] arg, out int iRetPos )
	{
		byte[] temp1	= new byte[arg.Length];
		Buffer.BlockCopy( arg, 0, temp1, 0, arg.Length );

		if( NetEndian.IsBigEndian )
		{
			System.Array.Reverse( arg );
		}
		
		iRetPos = (int)_stream.Position;
		
		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="iLength">크기</param>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
	public COut Push( UInt32 iLength, byte[] arg, out int iRetPos )
	{
		byte[] temp1	= new byte[arg.Length];
		Buffer.BlockCopy( arg, 0, temp1, 0, arg.Length );

		_writer.Write( iLength );
		// The position is taken after the length prefix, so it points at the start of the body.
		// The prefix is iLength, the same as the number of body bytes.
		iRetPos			= (int)_stream.Position;

		if( NetEndian.IsBigEndian )
		{
			System.Array.Reverse( arg );
		}        
		_writer.Write(arg, 0, (int)iLength);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
	public COut Push( char[] arg, out int iRetPos )
	{
		byte[] temp1	= new byte[arg.Length * sizeof(char)];
		Buffer.BlockCopy( arg, 0, temp1, 0, temp1.Length );

		if( NetEndian.IsBigEndian )
		{
			System.Array.Reverse( arg );
		}

		iRetPos = (int)_stream.Position;
		
		_writer.Write(temp1);

		return this;
	}

	/// <summary>
    /// 버퍼에 값을 적제
	/// </summary>
    /// <param name="iLength">크기</param>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
	/// <returns>버퍼 레퍼런스</returns>
	public COut Push( UInt32 iLength, char[] arg, out int iRetPos )
	{
		byte[] temp1	= new byte[arg.Length];
		Buffer.BlockCopy( arg, 0, temp1, 0, arg.Length );

		_writer.Write( _encoder.GetByteCount( arg, 0, (int)iLength ) );
        iRetPos = (int)_stream.Position;

		if( NetEndian.IsBigEndian )
		{
			System.Array.Reverse( arg );
		}        
		_writer.Write(arg, 0, (int)iLength);

		return this;
	}

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
    /// <param name="codepage">코드페이지</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut Push( string arg, out int iRetPos , string codepage = "utf-8")
    {
        byte[] temp1 = _encoder.GetBytes(arg);

        if (NetEndian.IsBigEndian)
        {
            byte[] buffer = new byte[temp1.Length];

            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = temp1[i];
            }

            temp1 = buffer;
        }
        // Taken before the write, so it marks the first byte of the encoded string.
        iRetPos		= (int)_stream.Position;
        _writer.Write(temp1);

        return this;
    }

    /// <summary>
    /// 버퍼에 값을 적제
    /// </summary>
    /// <param name="iLength">크기</param>
    /// <param name="arg">적제할 값</param>
    /// <param name="iRetPos">반환 위치</param>
    /// <param name="codepage">코드페이지</param>
    /// <returns>버퍼 레퍼런스</returns>
    public COut Push(UInt32 iLength, string arg, out int iRetPos, string codepage = "utf-8")
    {
        byte[] temp1 = _encoder.GetBytes(arg);

        if (NetEndian.IsBigEndian)
        {
            byte[] buffer = new byte[temp1.Length];

            for (int i = 0; i < buffer.Length; ++i)
            {
                buffer[i] = temp1[i];
            }
            temp1 = buffer;
        }
        _writer.Write(iLength);
        // Points past the length prefix, at the first byte of the string body.
        iRetPos = (int)_stream.Position;
        _writer.Write(temp1);

        return this;
    }

	/// <summary>
    /// 특정 위치에 값을 덮어씀
	/// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
	/// <param name="arg">적제할 값</param>
    /// <returns>성공 여부</returns>
	public bool Replace( int iPos, bool arg )
	{
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (bool 타입)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
		byte[] bigin	= new byte[1];
		// Written as one byte, 1 or 0, the same as BinaryWriter writes a bool.
		bigin[0]		= arg == true ? (byte)1 : (byte)0;

		return ReplacePacket( iPos, bigin );
	}

	/// <summary>
    ///  특정 위치에 값을 덮어씀
	/// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
	/// <param name="arg">적제할 값</param>
    /// <returns>성공 여부</returns>
	public bool Replace( int iPos, byte arg )
	{
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (byte 타입)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
		byte[] bigin	= new byte[1];
		bigin[0]		= arg;

		return ReplacePacket( iPos, bigin );
	}

	/// <summary>
    /// 특정 위치에 값을 덮어씀
	/// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
	/// <param name="arg">적제할 값</param>
    /// <returns>성공 여부</returns>
	public bool Replace( int iPos, short arg )
	{
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (short 타입)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
		if( NetEndian.IsBigEndian )
		{
            arg = NetEndian.SwapInt16(arg);
		}
		// Replace uses the same byte order as Push, so a value overwritten here reads back the
		// same as one written directly.
		byte[] bigin	= BitConverter.GetBytes( arg );
		
		return ReplacePacket( iPos, bigin );
	}

    /// <summary>
    /// 특정 위치에 값을 덮어씀
    /// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
    /// <param name="arg">적제할 값</param>
    /// <returns>성공 여부</returns>
    public bool Replace(int iPos, int arg)
    {
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (int 타입)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
        if(NetEndian.IsBigEndian)
        {
            arg = NetEndian.SwapInt32(arg);
        }
        byte[] bigin    = BitConverter.GetBytes(arg);

        return ReplacePacket(iPos, bigin);
    }

    /// <summary>
    /// 특정 위치에 값을 덮어씀
    /// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
    /// <param name="arg">적제할 값</param>
    /// <returns>성공 여부</returns>
    public bool Replace(int iPos, Int64 arg)
    {
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (Int64 타입)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
        if (NetEndian.IsBigEndian)
        {
            arg = NetEndian.SwapInt64(arg);
        }
        byte[] bigin = BitConverter.GetBytes(arg);

        return ReplacePacket(iPos, bigin);
    }

    /// <summary>
    /// 특정 위치에 값을 덮어씀
    /// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
    /// <param name="arg">적제할 값</param>
    /// <returns>성공 여부</returns>
    public bool Replace( int iPos, ushort arg )
    {
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (ushort 타입)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
        if( NetEndian.IsBigEndian )
        {
            arg = NetEndian.SwapUInt16(arg);
        }
        byte[] bigin = BitConverter.GetBytes(arg);

        return ReplacePacket(iPos, bigin);
    }

    /// <summary>
    /// 특정 위치에 값을 덮어씀
    /// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
    /// <param name="arg">적제할 값</param>
    /// <returns>성공 여부</returns>
    public bool Replace( int iPos, uint arg )
    {
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (uint 타입)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
        if( NetEndian.IsBigEndian )
        {
            arg = NetEndian.SwapUInt32(arg);
        }
        byte[] bigin = BitConverter.GetBytes(arg);

        return ReplacePacket(iPos, bigin);
    }

    /// <summary>
    /// 특정 위치에 값을 덮어씀
    /// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
    /// <param name="arg">적제할 값</param>
    /// <returns>성공 여부</returns>
    public bool Replace( int iPos, UInt64 arg )
    {
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (UInt64 타입)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
        if( NetEndian.IsBigEndian )
        {
            arg = NetEndian.SwapUInt64(arg);
        }
        byte[] bigin = BitConverter.GetBytes(arg);

        return ReplacePacket(iPos, bigin);
    }

	/// <summary>
    /// 특정 위치에 값을 덮어씀
	/// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
	/// <param name="arg">적제할 값</param>
    /// <returns>성공 여부</returns>
	public bool Replace( int iPos, float arg )
	{
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (float 타입)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
		if( NetEndian.IsBigEndian )
		{
			byte[] array	= BitConverter.GetBytes(arg);
			System.Array.Reverse( array );
			arg				= BitConverter.ToSingle( array, 0 );
		}

		byte[] bigin	= BitConverter.GetBytes( arg );
			
		return ReplacePacket( iPos, bigin );
	}

	/// <summary>
    /// 특정 위치에 값을 덮어씀
	/// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
	/// <param name="arg">적제할 값</param>
    /// <returns>성공 여부</returns>
	public bool Replace( int iPos, double arg )
	{
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (double 타입)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
		if( NetEndian.IsBigEndian )
		{
			byte[] array	= BitConverter.GetBytes(arg);
			System.Array.Reverse( array );
			arg				= BitConverter.ToDouble( array, 0 );
		}

		byte[] bigin	= BitConverter.GetBytes( arg );
			
		return ReplacePacket( iPos, bigin );
	}

	/// <summary>
    /// 특정 위치에 값을 덮어씀
	/// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
	/// <param name="arg">적제할 값</param>
    /// <returns>성공 여부</returns>
	public bool Replace( int iPos, byte[] arg )
	{
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (byte 배열)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
		byte[] bigin	= new byte[arg.Length];
		// The copy is what gets written. On a big-endian host only the caller's array is reversed,
		// so the written bytes stay in their original order.
		Buffer.BlockCopy( arg, 0, bigin, 0, arg.Length );

		if( NetEndian.IsBigEndian )
		{
			System.Array.Reverse( arg );
		}

		return ReplacePacket( iPos, bigin );
	}

	/// <summary>
    /// 특정 위치에 값을 덮어씀
	/// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
	/// <param name="arg">적제할 값</param>
    /// <returns>성공 여부</returns>
	public bool Replace( int iPos, char[] arg )
	{
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (char 배열)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
		byte[] bigin	= new byte[arg.Length * sizeof(char)];
		Buffer.BlockCopy( arg, 0, bigin, 0, bigin.Length );

		if( NetEndian.IsBigEndian )
		{
			System.Array.Reverse( arg );
		}
		
		return ReplacePacket( iPos, bigin );
	}

    /// <summary>
    /// 특정 위치에 값을 덮어씀
    /// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
    /// <param name="arg">적제할 값</param>
    /// <param name="codepage">코드페이지</param>
    /// <returns>성공 여부</returns>
    public bool Replace( int iPos, string arg, string codepage = "utf-8")
    {
        //////////////////////////////////////////////////////////////////////////
        //	특정 위치에 값을 덮어씀 (string 타입)
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		arg : 적제할 값
        //	OUTPUT
        //		리턴 타입 bool : 성공 여부
        //////////////////////////////////////////////////////////////////////////
        byte[] temp1 = _encoder.GetBytes(arg);

        if (NetEndian.IsBigEndian)
        {
            System.Array.Reverse(temp1);
        }


        // The encoded bytes overwrite the old ones in place, with no length prefix. If the new
        // text encodes to more bytes than remain before the current position, ReplacePacket
        // refuses the write.
        return ReplacePacket( iPos, temp1);
    }
    
	/// <summary>
    /// 덮어씌우기
	/// </summary>
    /// <param name="iPos">덮어씌울 시작 위치</param>
	/// <param name="data">값</param>
	/// <returns>성공 여부</returns>
	protected bool ReplacePacket( int iPos, byte[] data )
	{
        //////////////////////////////////////////////////////////////////////////
        //	덮어씌우기
        //	INPUT
        //		iPos : 덮어씌울 시작 위치
        //		data : 값
        //	OUTPUT
        //		성공 여부
        //////////////////////////////////////////////////////////////////////////
		int		size	= data.Length;
		// check bound
		if( iPos+size > _stream.Position )
		{
			// Refuses to write past the current position, so Replace can only overwrite bytes
			// already pushed. For example, at position 10 a 4-byte value fits at iPos 6 but not at
			// 7.
			return false;
		}

		// The write position is saved and restored, so Push calls that follow continue at the end
		// of the packet.
		long	currentPos	= _stream.Position;

		_stream.Position	= iPos;

		_writer.Write(data, 0, size);

		_stream.Position	= currentPos;

		return true;
	}
}
