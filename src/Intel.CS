using System;

internal unsafe class Intel
{
    public sbyte* m_pCompressedIntel;

    protected string m_strFile;
    protected sbyte* m_hCompressedBuffer;
    protected uint   m_dwComprIndex;

    public Intel(string f_strFile)
    {
        m_strFile = f_strFile;
        m_hCompressedBuffer = null;
    }
    public Intel()
    {
    }

    // ====================================================
    public bool Compress(ZalriNia.FormConfigureProgressBar pCtrl)
    {
        uint i;
        int l_pFileSize;
        sbyte* l_pBuffer,pNew;
        ushort l_Counter;
        uint   l_dwSum;


        l_pFileSize = (int)(new System.IO.FileInfo(m_strFile)).Length;
        pCtrl.PrgBar.Minimum=0;
        pCtrl.PrgBar.Maximum=l_pFileSize/100;
        pCtrl.SetPos(0);
        sbyte *l_pBufferStart ;
        l_pBufferStart = (sbyte *)Module.@new((uint)l_pFileSize);
        if (l_pBufferStart==null)
        {
            return false;
        }

        System.IO.BinaryReader binReader = new System.IO.BinaryReader(new System.IO.FileStream (m_strFile,System.IO.FileMode.Open,System.IO.FileAccess.Read));


        for (i=0;i<l_pFileSize;i++)
        {
            byte bIn = binReader.ReadByte();
            l_pBufferStart [i]=  (sbyte)(bIn);
        }
        binReader.Close();
        uint l_dwOutSize = (uint)(l_pFileSize*0.6);
        m_hCompressedBuffer = (sbyte *)Module.@new(l_dwOutSize);
        if (m_hCompressedBuffer==null)
        {
            return false;
        }

        m_pCompressedIntel = m_hCompressedBuffer;
        if (m_pCompressedIntel==null)
        {
            return false;
        }

        pNew = m_pCompressedIntel;

        l_pBuffer = (sbyte *)l_pBufferStart;
        i = 0;

        m_dwComprIndex = 0;

        // Go through whole buffer. 0x3A == ':'.
        while (i < l_pFileSize)
        {

            pCtrl.SetPos((int)(i/100));

            // Search for ':'. Characters before it are overwritten in place.
            do
            {
                if (pNew - m_pCompressedIntel >= l_dwOutSize)
                {
                    return false;
                }
                *pNew = *l_pBuffer++;
                i++;
                if (i >= l_pFileSize)
                {
                    Module.delete((void *)l_pBufferStart);
                    return true;
                }
            } while (*pNew != ':');

            // The bytecount needs two more characters and one more output byte.
            if (i + 2 > l_pFileSize || pNew - m_pCompressedIntel + 1 >= l_dwOutSize)
            {
                return false;
            }

            // Keep ':' and get the bytecount.
            byte temp = (byte)*l_pBuffer;
            pNew++;
            sbyte tp1 = (sbyte)((byte)(TranslateHexDigit(temp)) << 4);

             *pNew = tp1;

            l_pBuffer++;
            temp = (byte)*l_pBuffer;

            *pNew= (sbyte)((byte)(TranslateHexDigit(temp)) + (byte)tp1);

            l_pBuffer++;

            i += 2;
            m_dwComprIndex++;
            // *pNew holds the bytecount.

            //
            // 'i' keeps track of the location of the cursor in the uncomressed file.
            //
            sbyte tp2 = *pNew;

            // The rest of the record must fit in both the input and the output buffer.
            if (i + 2 * ((uint)(byte)tp2 + 4) > l_pFileSize ||
                pNew - m_pCompressedIntel + (byte)tp2 + 5 > l_dwOutSize)
            {
                return false;
            }

            l_dwSum = (uint)(byte)(tp2);
            pNew++;
            m_dwComprIndex++;

            //
            // Address, record type, data and checksum: 'bytecount + 4' bytes.
            //
            for (l_Counter=0;l_Counter<((byte)tp2+5-1);l_Counter++)
            {
                sbyte  p;
                byte  tp;
                //
                // Read in 2 sequential digits at a time.
                //
                tp   = (byte)*l_pBuffer;
                l_pBuffer++;

                p = *l_pBuffer;
                l_pBuffer++;
                *pNew = (sbyte)((byte)(TranslateHexDigit(tp) * 16) + (byte)(TranslateHexDigit((byte)p))); //combine 2 ASCII hex digits as 1 byte

                i += 2;
                m_dwComprIndex++;

                l_dwSum += (uint)(byte)*pNew;
                pNew++;
            }


            if ((l_dwSum & 0xff) != 0)
            {
                return false;
            }
        }

        // m_pCompressedIntel keeps the packed records for the caller, who frees it.
        Module.delete((void *)l_pBufferStart);
        return true;              
    }

    public uint GetCompressedSize()
    {
        return m_dwComprIndex;
    }

    protected byte TranslateHexDigit(byte ucHex)
    {
        // Convert 'hex digit' to 'nibble'.
        byte l_ucRet;

        if (ucHex >= 0x41 && ucHex <= 0x46)
            l_ucRet = (byte)(ucHex + 201);
        else if (ucHex >= 0x61 && ucHex <= 0x66)
            l_ucRet = (byte)(ucHex + 169);
        else if (ucHex >= 0x30 && ucHex <= 0x39)
            l_ucRet = (byte)(ucHex + 208);
        else
            l_ucRet = 0;

        return l_ucRet;
    }

}
