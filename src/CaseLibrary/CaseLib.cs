using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;
using System.Runtime.InteropServices;

namespace CaseLibrary
{
    // This class contains all of the methods used in the
    // CaseNotes application.  If you are thinking of writing 
    // your own case note program, you might want to try
    // using this Dynamic-link library.  It contains methods
    // for handling:
    // encryption and decryption
    // reading and writing notes
    // filling the dictionaries with data
    // saving the case file
    // date/time conversions
    // major declarations for the CaseNotes application.

    public class CaseLib
    {
        public static string CaseFile = null;
        public static string FilePass = null;
        public static string RetVal = null;
        public static string AppVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public static bool DebugMe = false;
        public static bool MakeBackup = true;

        // Case Flags
        public static bool AuditDirty = false;
        /// <summary>
        /// Set when the case file changes. Cleared only by a successful SaveChanges or by
        /// ClearCaseData.
        /// </summary>
        public static bool CaseFileDirty = false;
        public static bool User1Dirty = false;
        public static bool User2Dirty = false;
        public static bool User3Dirty = false;
        public static bool User4Dirty = false;
        public static bool TabsMade = false;

        // Error trapping
        public static bool NoteValid = true;
        public static bool AuditValid = true;
        public static bool MetaValid = true;
        public static bool CaseValid = true;

        /// <summary>
        /// Next free index in ExistAuditData; ClearCaseData resets it to 0.
        /// </summary>
        public static int AuditNum;

        /// <summary>
        /// Fixed capacity: 2000 notes here and 8000 audit lines in ExistAuditData.
        /// </summary>
        public static String[] ExistNoteData = new String[2000];
        public static String ExistTab1Data = null;
        public static String ExistTab2Data = null;
        public static String ExistTab3Data = null;
        public static String ExistTab4Data = null;
        public static String[] ExistAuditData = new String[8000];
        public static String NewNoteData = null;
        /// <summary>
        /// 17 rows of two columns. Row 11 column 1 holds the last-modified date text, row 12 the
        /// note count, row 13 the header hash offset and row 14 the tab page count.
        /// </summary>
        public static string[,] CaseMetaData = new string[17, 2];

        // Configuration data
        public static string DefPath = null;
        public static bool IniExists = false;
        public static string MetaFont = "Arial";
        public static string MetaSize = "9";
        public static string NoteFont = "Courier New";
        public static string NoteSize = "10";
        public static string Tabs2Print = null;
        public static string DataVersion = null;
        public static string RTFA = null;
        public static string RTFB = null;
        public static string CaseTabTitle = null;
        public static int tPages = 0;

        //   ------------------------------ encryption/decryption methods --------------------------
        // Function to Encrypt a Byte Array.
        public static Byte[] Encrypt(Byte[] clearData, Byte[] Key, Byte[] IV)
        {
            // handle data in memory
            MemoryStream msEncrypt = new MemoryStream();

            // Create a new Rijndael object.
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;

            // create a CryptoStream to write to the memory stream
            CryptoStream encStream = new CryptoStream(msEncrypt,
                alg.CreateEncryptor(), CryptoStreamMode.Write);

            // Write the encrypted data to the memory stream.
            encStream.Write(clearData, 0, clearData.Length);
            // Closing the CryptoStream writes the final padded block, so ToArray must come after
            // it. MemoryStream.ToArray still works after the stream is closed.
            encStream.Close();
            // Get the encrypted array.
            Byte[] encryptedData = msEncrypt.ToArray();
            return (encryptedData);
        }

        // Function to Encrypt a String.
        public static string Encrypt(string clearText, string Password)
        {
            // First we need to turn the input
            // strings into a byte arrays.
            Byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);

            // salt the password with this
            Byte[] salt = new Byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };

            // Then, we need to turn the password into Key and IV.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt);

            // Now get the key/IV and do the encryption.
            Byte[] encryptedData = Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));

            // Now we need to turn the resulting byte array into a string.
            return System.Convert.ToBase64String(encryptedData);
        }

        // Function to Encrypt a Byte array.
        public static byte[] Encrypt(byte[] clearData, string Password)
        {
            // salt the password with this
            Byte[] salt = new Byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };

            // Then, we need to turn the password into Key and IV.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt);

            // Now get the key/IV and do the encryption.
            return Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        // Function to Encrypt a File
        public static void Encrypt(string fileIn, string fileOut, string Password)
        {
            // First we need to turn the password into Key and IV.
            // We are using salt to make it harder to guess our key
            // using a dictionary attack.
            Byte[] salt = new Byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };

            // Open the file.
            FileStream fin = new FileStream(fileIn, FileMode.Open, FileAccess.Read);

            // Create the output file.
            FileStream fout = new FileStream(fileOut, FileMode.OpenOrCreate, FileAccess.Write);

            // Create variables to help with read and write.
            byte[] xBuffer = new byte[4096]; // holds a block of bytes for processing.
            int bytesRead;         // Number of bytes in the current block.

            // Now we need to turn the password into Key and IV.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt);

            // Create a new Rijndael object.
            Rijndael alg = Rijndael.Create();
            alg.Key = pdb.GetBytes(32);
            alg.IV = pdb.GetBytes(16);

            // create a CryptoStream to write to the output file
            CryptoStream encStream = new CryptoStream(fout,
                alg.CreateEncryptor(), CryptoStreamMode.Write);

            int blksize = 4096;

            do
            {
                bytesRead = fin.Read(xBuffer, 0, blksize);
                // The last Read returns 0 and writing zero bytes has no effect, so the loop can
                // test after writing.
                encStream.Write(xBuffer, 0, bytesRead);

            } while (bytesRead != 0);
            // Closing the CryptoStream writes the final block and also closes fout.
            encStream.Close();
            fin.Close();
        }

        // Function to Decrypt a Byte Array.
        public static Byte[] Decrypt(Byte[] cipherData, byte[] Key, byte[] IV)
        {

            // create a memory stream to write to
            MemoryStream msDecrypt = new MemoryStream();

            // Create a new Rijndael object.
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;

            // create a CryptoStream to write to the memory stream
            CryptoStream csDecrypt = new CryptoStream(msDecrypt,
                alg.CreateDecryptor(), CryptoStreamMode.Write);

            // Write the encrypted data to the memory stream.
            csDecrypt.Write(cipherData, 0, cipherData.Length);
            // Closing processes the final block and strips padding. A wrong key or IV usually
            // surfaces here as a CryptographicException.
            csDecrypt.Close();

            // Return the decrypted data
            Byte[] decryptedData = msDecrypt.ToArray();
            return (decryptedData);
        }

        // Function to Decrypt a String.
        public static String Decrypt(String cipherText, String Password)
        {
            // First we need to turn the input
            // strings into a byte arrays.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            // salt the password with this
            Byte[] salt = new Byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };

            // Then, we need to turn the password into Key and IV.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt);

            // Now get the key/IV and do the decryption.
            Byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));

            // Now we need to turn the resulting byte array into a string.
            return Encoding.Unicode.GetString(decryptedData);
        }

        // Function to Decrypt a Byte Array.
        public static Byte[] Decrypt(Byte[] cipherData, String Password)
        {
            // salt the password with this
            Byte[] salt = new Byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };

            // Then, we need to turn the password into Key and IV.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt);

            // Now get the key/IV and do the Decryption.
            return Decrypt(cipherData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        // Function to Decrypt a File
        public static void Decrypt(string fileIn, string fileOut, string Password)
        {
            // First we need to turn the password into Key and IV.
            // We are using salt to make it harder to guess our key
            // using a dictionary attack.
            Byte[] salt = new Byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };

            // Open the file.
            FileStream fin = new FileStream(fileIn, FileMode.Open, FileAccess.Read);

            // Create the output file.
            FileStream fout = new FileStream(fileOut, FileMode.OpenOrCreate, FileAccess.Write);

            // Create variables to help with read and write.
            byte[] xBuffer = new byte[4096]; // holds a block of bytes for processing.
            int bytesRead;         // Number of bytes in the current block.

            // Now we need to turn the password into Key and IV.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, salt);

            // Create a new Rijndael object.
            Rijndael alg = Rijndael.Create();
            alg.Key = pdb.GetBytes(32);
            alg.IV = pdb.GetBytes(16);

            // create a CryptoStream to write to the output file
            CryptoStream encStream = new CryptoStream(fout,
                alg.CreateDecryptor(), CryptoStreamMode.Write);

            int blksize = 4096;
            do
            {
                bytesRead = fin.Read(xBuffer, 0, blksize);
                encStream.Write(xBuffer, 0, bytesRead);
            } while (bytesRead != 0);
            // The final block is decrypted while closing, so a wrong password shows up here as a
            // CryptographicException. fin is closed first so the input is released either way.
            try
            {
                fin.Close();
                encStream.Close();
                fout.Close();
            }
            catch (CryptographicException)
            {
                // FilePass is cleared so callers can detect the failed decryption. fout is closed
                // explicitly since the CryptoStream close threw.
                FilePass = null;
                fout.Close();
            }
        }

        // define what a string is for the purpose of writing it to hard disk with a BinaryWriter etc.
        public static byte[] ByteString(string convert)
        {
            // ASCII only round-trips characters 0 to 127, which covers hex hash digits and the
            // file signature; other characters become '?'.
            return new ASCIIEncoding().GetBytes(convert);
        }

        // Define what a byte is, for the purpose of reading disk data as a string
        public static string ByteString(byte[] convert)
        {
            return new ASCIIEncoding().GetString(convert);
        }

        public static string GetMd5(string str)
        {
            // Convert the input string to a byte array and compute the hash.
            Encoder enc = Encoding.Unicode.GetEncoder();
            // UTF-16 uses two bytes per char, so the buffer is exactly twice the length; "ab"
            // hashes four bytes.
            byte[] unicodeText = new byte[str.Length * 2];
            enc.GetBytes(str.ToCharArray(), 0, str.Length, unicodeText, 0, true);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] result = md5.ComputeHash(unicodeText);
            // Create a new Stringbuilder to collect the bytes and create a string.
            StringBuilder strSb = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < result.Length; i++)
            {
                // "X2" gives two uppercase digits per byte, so 16 bytes become 32 characters.
                // Stored hashes are compared case-sensitively, so this format must stay the same.
                strSb.Append(result[i].ToString("X2"));
            }
            return strSb.ToString();
        }

        public static string GetMd5(byte[] inputArray)
        {
            // Compute the hash of the byte array.
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] result = md5.ComputeHash(inputArray);
            // Create a new Stringbuilder to collect the bytes and create a string.
            StringBuilder strSb = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < result.Length; i++)
            {
                strSb.Append(result[i].ToString("X2"));
            }
            return strSb.ToString();
        }

        /// <summary>
        /// Clears all 17 rows in both columns.
        /// </summary>
        public static void ClearMetaArray()
        {
            for (int i = 0; i <= 16; i++)
            {
                CaseMetaData[i, 0] = null;
                CaseMetaData[i, 1] = null;
            }
        }

        /// <summary>
        /// Resets everything tied to the open case. CaseMetaData and the configuration fields are
        /// left as they are; ClearMetaArray clears the metadata.
        /// </summary>
        public static void ClearCaseData()
        {
            // Clear old case data from previous case.
            CaseFile = null;
            FilePass = null;
            RetVal = null;
            Array.Clear(ExistNoteData, 0, ExistNoteData.Length);
            ExistTab1Data = null;
            ExistTab2Data = null;
            ExistTab3Data = null;
            ExistTab4Data = null;
            Array.Clear(ExistAuditData, 0, ExistAuditData.Length);
            AuditNum = 0;
            NewNoteData = null;

            // Set Flags
            AuditDirty = false;
            CaseFileDirty = false;
            User1Dirty = false;
            User2Dirty = false;
            User3Dirty = false;
            User4Dirty = false;
            TabsMade = false;
            NoteValid = true;
            AuditValid = true;
            MetaValid = true;
            CaseValid = true;
        }

        // Method to write a note to the case file.
        public static void WriteNote(string NoteText)
        {
            // CaseFile is the path and name of the case file
            // we are writing the note to.

            // Hash the note.
            string getCode = GetMd5(NoteText);

            // Append the note to the plain case file.
            FileStream wbr = new FileStream(CaseLib.CaseFile + ".Plain", FileMode.Append, FileAccess.Write);
            // The note record is "N1", the text and its hash, followed by an audit record in the
            // same append. CaseFile and CaseMetaData[13, 0] must be set before this is called.
            BinaryWriter bw = new BinaryWriter(wbr);
            byte[] counter = new byte[7];
            byte[] count = new byte[1];

            //Write the note. 
            bw.Write("N1");         // Write the Note Marker.
            bw.Write(NoteText);     // Write the NoteText.
            bw.Write(getCode);      // Write the hash value of the note.

            // Write audit comment stating note has been saved.
            WriteAudit(bw, "New contemporaneous case note entered.\nHash value: " + getCode);
            wbr.Close();
            bw.Close();

            CaseFileDirty = true;

            // Modify number of notes, and date; update Case file.

            // Write the Note counter.
            // First pass -- read the counter.
            wbr = new FileStream(CaseFile + ".Plain", FileMode.Open, FileAccess.ReadWrite);
            BinaryReader br = new BinaryReader(wbr);
            bw = new BinaryWriter(wbr);

            counter = br.ReadBytes(7);
            // Byte 6 of the header is the note count and is one byte wide, so the cast below
            // stores 255 + 1 as 0.
            int notecount = counter[6];
            notecount++;
            count[0] = (Byte)notecount;
            bw.Seek(6, SeekOrigin.Begin);
            bw.Write(count, 0, 1);
            CaseMetaData[12, 0] = Convert.ToString(notecount);
            
            // second pass -- write the date/time.
            string ModDate = Convert.ToString(DateTime.Now);
            long longModDate = ConvertDate(ModDate);
            // Offset 15 holds the last-modified date as an eight-byte DateTime.ToBinary value.
            bw.Seek(15, SeekOrigin.Begin);
            bw.Write(longModDate);
            CaseMetaData[11, 1] = ModDate;
            wbr.Close();
            br.Close();
            bw.Close();

            // Update the file hash in the footer
            wbr = new FileStream(CaseFile + ".Plain", FileMode.Open, FileAccess.Read);
            br = new BinaryReader(wbr);
            // CaseMetaData[13, 0] holds the offset where the header hash starts, and only the
            // bytes before it are hashed. The count at offset 6 and the date at offset 15 are
            // written first so the new hash covers them when they lie before that offset.
            // Convert.ToInt16 limits the offset to 32767.
            int md5start = Convert.ToInt16(CaseMetaData[13, 0]);
            byte[] ReadMe = br.ReadBytes(md5start);
            string GetHash = GetMd5(ReadMe);
            wbr.Close();
            br.Close();

            wbr = new FileStream(CaseFile + ".Plain", FileMode.Open, FileAccess.ReadWrite);
            br = new BinaryReader(wbr);
            bw = new BinaryWriter(wbr);
            br.ReadBytes(md5start);
            // This seeks past the header and rewrites the header hash string in place. A
            // 32-character hex string plus its one-byte length prefix is 33 bytes, so it
            // overwrites exactly the previous hash.
            bw.Seek(md5start, SeekOrigin.Begin);
            bw.Write(GetHash);
            wbr.Close();
            br.Close();
            bw.Close();
        }

        // Method to Save Changes and rewrite the case file.
        public static void SaveChanges(bool quitting)
        {
            // Filler used to overwrite the temporary plain files before deleting them.
            string filler = new string('0', 10000);
            // The using block shows the wait cursor for the whole save. Dispose restores it even
            // when an exception leaves the block.
            HourGlass hourGlass = new HourGlass();
            // Copy all Audit and note data to the new case file.
            using (hourGlass)
            {
                try
                {
                    FileStream fin = new FileStream(CaseFile + ".Plain", FileMode.Open);
                    FileStream fout = new FileStream(CaseFile + ".Plain2", FileMode.Create);				// Avoid overwriting main case file.
                    BinaryWriter writeCase = new BinaryWriter(fout);
                    File.SetAttributes(CaseFile + ".Plain2", FileAttributes.Hidden);
                    BinaryReader readCase = new BinaryReader(fin);
                    int md5_start = Convert.ToInt16(CaseMetaData[13, 0]);
                    byte[] write1 = readCase.ReadBytes(md5_start);
                    writeCase.Write(write1);
                    // The header is copied unchanged, so the new hash offset equals the old one.
                    // The 33 bytes after it are the header hash string: a length byte plus 32 hex
                    // characters.
                    CaseMetaData[13, 0] = Convert.ToString(writeCase.BaseStream.Length);
                    write1 = readCase.ReadBytes(33);
                    writeCase.Write(write1);

                    // Loop through all existing Notes and Audit comments.
                    string ID = null;
                    string ss = null;
                    int firstSlash = 0, secondSlash = 0;
                    try
                    {
                        // BinaryReader.ReadString never returns null, so this loop only ends
                        // through the EndOfStreamException caught below. Each record starts with a
                        // marker string.
                        while ((ID = readCase.ReadString()) != null)
                        {
                            if (ID == "N1") // Get raw note data.
                            {
                                ID = readCase.ReadString();
                                firstSlash = ID.IndexOf("/");
                                secondSlash = ID.IndexOf("/", firstSlash + 1);
                                // After "N1", a 32-character string with no slash is taken as a
                                // hash line rather than note text. Up to two such lines are
                                // skipped before the note text is kept.
                                if (ID.Length == 32 & firstSlash == -1 & secondSlash == -1)
                                {
                                    // This was a notes with an MD5 file line. 
                                    ID = readCase.ReadString();
                                    firstSlash = ID.IndexOf("/");
                                    secondSlash = ID.IndexOf("/", firstSlash + 1);
                                    if (ID.Length == 32 & firstSlash == -1 & secondSlash == -1)
                                    {
                                        // If we have another one, it's a legacy file.
                                        ID = readCase.ReadString();
                                    }
                                }
                                writeCase.Write("N1");
                                writeCase.Write(ID);
                                ss = readCase.ReadString();
                                writeCase.Write(ss);
                            }

                            // Write the Audit data and Tabs data to file.
                            if (ID == "A1") // Do the same thing for audit comments.
                            {
                                writeCase.Write("A1");
                                long WriteLongDate = readCase.ReadInt64();
                                writeCase.Write(WriteLongDate);
                                ss = readCase.ReadString();
                                writeCase.Write(ss);
                                ss = readCase.ReadString();
                                writeCase.Write(ss);
                            }
                            // Tab and C1 records are dropped by reading past their one data
                            // string. Tabs are rewritten from ExistTab1Data to ExistTab4Data after
                            // the loop. Any other string matches no marker and is dropped,
                            // including the trailing file hash from the previous save.
                            if (ID == "T1") // Tabs are written later.
                            {
                                ID = readCase.ReadString();
                            }
                            if (ID == "T2")
                            {
                                ID = readCase.ReadString();
                            }
                            if (ID == "T3")
                            {
                                ID = readCase.ReadString();
                            }
                            if (ID == "T4")
                            {
                                ID = readCase.ReadString();
                            }
                            if (ID == "C1")
                            {
                                ID = readCase.ReadString();
                            }
                        }
                    }
                    catch (EndOfStreamException ex)
                    {
                        ID = ex.Message;
                    }

                    // Write out the existing tabs, if there are any.
                    int Tpages = Convert.ToInt16(CaseMetaData[14, 0]);
                    if (Tpages > 0)
                    {
                        writeCase.Write("T1");
                        writeCase.Write(ExistTab1Data);
                    }
                    if (Tpages > 1)
                    {
                        writeCase.Write("T2");
                        writeCase.Write(ExistTab2Data);
                    }
                    if (Tpages > 2)
                    {
                        writeCase.Write("T3");
                        writeCase.Write(ExistTab3Data);
                    }
                    if (Tpages > 3)
                    {
                        writeCase.Write("T4");
                        writeCase.Write(ExistTab4Data);
                    }
                    // Write an audit comment about saving the file.
                    WriteAudit(writeCase, "Case file saved.");
                    fin.Close();        // Close the original file
                    fout.Close();       // Close the Plain text Case file
                    readCase.Close();   // Close the BinaryReader
                    writeCase.Close();
                    Application.DoEvents();		// Application activity.

                    // Create the MD5 string for this file.
                    fout = new FileStream(CaseFile + ".Plain2", FileMode.Open);
                    readCase = new BinaryReader(fout);
                    // The file hash covers every byte written so far. It is appended as the last
                    // 33 bytes, which is the layout CheckBackups and UpdateFileHash expect.
                    byte[] md5array = readCase.ReadBytes((int)readCase.BaseStream.Length);
                    string MD5Hash = GetMd5(md5array);
                    readCase.Close();
                    fout.Close();

                    // Add the MD5 string to the end of the new file.
                    fout = new FileStream(CaseFile + ".Plain2", FileMode.Append);
                    writeCase = new BinaryWriter(fout);
                    writeCase.Write(MD5Hash);
                    fout.Close();
                    writeCase.Close();

                    Application.DoEvents();

                    // Now we have a valid plain text file with all audit comments, and notes.  And md5 hashes on the tail end.
                    // Everything encrypted from here on out to .Notes and .Plain.

                    if (FilePass != null & File.Exists(CaseFile + ".Notes"))
                    {
                        // Encrypt opens its output with FileMode.OpenOrCreate, which does not
                        // truncate. The old .Notes is deleted first so that a longer old file
                        // cannot leave trailing bytes.
                        File.Delete(CaseFile + ".Notes");
                        // Encrypt the new file to .Notes.
                        Encrypt(CaseFile + ".Plain2", CaseFile + ".Notes", FilePass);
                    }
                    else
                    {
                        // The file is filled and then emptied before it is deleted, so its
                        // previous contents are replaced first.
                        File.WriteAllText(CaseFile + ".Notes", filler);
                        File.WriteAllText(CaseFile + ".Notes", "");
                        File.Delete(CaseFile + ".Notes");
                        File.Copy(CaseFile + ".Plain2", CaseFile + ".Notes");
                        File.SetAttributes(CaseFile + ".Notes", FileAttributes.Normal);
                    }

                    File.SetAttributes(CaseFile + ".Plain", FileAttributes.Normal);
                    File.WriteAllText(CaseFile + ".Plain", filler);
                    File.WriteAllText(CaseFile + ".Plain", "");
                    File.Delete(CaseFile + ".Plain");

                    File.SetAttributes(CaseFile + ".Plain2", FileAttributes.Normal);
                    File.WriteAllText(CaseFile + ".Plain2", filler);
                    File.WriteAllText(CaseFile + ".Plain2", "");
                    File.Delete(CaseFile + ".Plain2");
                    Application.DoEvents();

                    if (!quitting)
                    {
                        // Overwrite .Plain only if we are not quitting the program.
                        // Decrypt Note file to plain text .plain. And hide file.
                        if (FilePass != null & File.Exists(CaseFile + ".Notes"))
                        {

                            // .Plain was deleted above, so Decrypt's OpenOrCreate output starts
                            // empty.
                            Decrypt(CaseFile + ".Notes", CaseFile + ".Plain", FilePass);

                        }
                        else
                        {
                            File.Copy(CaseFile + ".Notes", CaseFile + ".Plain");
                        }

                        // The working .Plain copy is recreated and hidden only when not quitting.
                        // After a final save only .Notes remains.
                        File.SetAttributes(CaseFile + ".Plain", File.GetAttributes(CaseFile + ".Plain") | FileAttributes.Hidden);
                    }

                    Application.DoEvents();

                    // Make Backups if configured ...
                    if (MakeBackup & !quitting)
                    {
                        // Create a filename for the backup name.
                        string bpath = Path.GetDirectoryName(CaseFile) + "\\Backup";
                        string caseName = Path.GetFileName(CaseFile);

                        // Check for the existence of the backup directory.
                        if (!Directory.Exists(bpath))
                        {
                            Directory.CreateDirectory(bpath);
                        }

                        // This implements 10 backups defined by BackUp01-BackUp10.
                        if (File.Exists(bpath + "\\" + caseName + ".BackUp10"))
                        {
                            File.Delete(bpath + "\\" + caseName + ".BackUp10");
                        }
                        if (File.Exists(bpath + "\\" + caseName + ".BackUp09"))
                        {
                            File.Move(bpath + "\\" + caseName + ".BackUp09", bpath + "\\" + caseName + ".BackUp10");
                        }
                        if (File.Exists(bpath + "\\" + caseName + ".BackUp08"))
                        {
                            File.Move(bpath + "\\" + caseName + ".BackUp08", bpath + "\\" + caseName + ".BackUp09");
                        }
                        if (File.Exists(bpath + "\\" + caseName + ".BackUp07"))
                        {
                            File.Move(bpath + "\\" + caseName + ".BackUp07", bpath + "\\" + caseName + ".BackUp08");
                        }
                        if (File.Exists(bpath + "\\" + caseName + ".BackUp06"))
                        {
                            File.Move(bpath + "\\" + caseName + ".BackUp06", bpath + "\\" + caseName + ".BackUp07");
                        }
                        if (File.Exists(bpath + "\\" + caseName + ".BackUp05"))
                        {
                            File.Move(bpath + "\\" + caseName + ".BackUp05", bpath + "\\" + caseName + ".BackUp06");
                        }
                        if (File.Exists(bpath + "\\" + caseName + ".BackUp04"))
                        {
                            File.Move(bpath + "\\" + caseName + ".BackUp04", bpath + "\\" + caseName + ".BackUp05");
                        }
                        if (File.Exists(bpath + "\\" + caseName + ".BackUp03"))
                        {
                            File.Move(bpath + "\\" + caseName + ".BackUp03", bpath + "\\" + caseName + ".BackUp04");
                        }
                        if (File.Exists(bpath + "\\" + caseName + ".BackUp02"))
                        {
                            File.Move(bpath + "\\" + caseName + ".BackUp02", bpath + "\\" + caseName + ".BackUp03");
                        }
                        if (File.Exists(bpath + "\\" + caseName + ".BackUp01"))
                        {
                            File.Move(bpath + "\\" + caseName + ".BackUp01", bpath + "\\" + caseName + ".BackUp02");
                        }

                        // Write the newest backup file.
                        File.Copy(CaseFile + ".Notes", bpath + "\\" + caseName + ".BackUp01");
                        Application.DoEvents();
                    }
                }
                catch (FileNotFoundException)
                {
                    MessageBox.Show(CaseFile + " Temporary file was not found!", "Save Case File Warning");
                    return;
                }

                CaseFileDirty = false;
                AuditDirty = false;
            }
        }

        public static bool CheckBackups()
        {
            // Create a filename for the backup name.
            string bpath = Path.GetDirectoryName(CaseFile) + "\\Backup";
            DirectoryInfo bDir = null;
            FileInfo[] bFiles = null;
            bool bFilesOK = true;
            string MsgBody = "";
            Int16 validfiles = 0;
            Int16 invalidfiles = 0;
            if (MakeBackup)
            {
                try
                {
                    bDir = new DirectoryInfo(bpath);
                    bFiles = bDir.GetFiles("*.*");
                    if (bFiles != null)
                    {
                        Stream fin;
                        BinaryReader cRead;
                        byte[] bData;
                        string m_ID;
                        byte[] md_check;
                        string g_hash;
                        byte[] md_hash;
                        string md5hash;
                        foreach (FileInfo FI in bFiles)
                        {
                            bData = File.ReadAllBytes(FI.FullName);
                            if (FilePass != null)
                            {
                                // Backups of a password-protected case are copies of its encrypted file.
                                try
                                {
                                    bData = Decrypt(bData, FilePass);
                                }
                                catch (CryptographicException)
                                {
                                    // Checked as it is below, so reported corrupt.
                                }
                            }
                            fin = new MemoryStream(bData);
                            cRead = new BinaryReader(fin);
                            m_ID = "";
                            // The last 33 bytes are the file hash string, a length byte plus 32
                            // hex characters. The hash is recomputed over everything before them.
                            md_check = cRead.ReadBytes((int)cRead.BaseStream.Length - 33);		// Read to the end of the file -- 33 bytes
                            g_hash = GetMd5(md_check);
                            // Seeking to 32 bytes from the end skips the length prefix and reads
                            // only the hex characters.
                            fin.Seek(-32, SeekOrigin.End);
                            md_hash = cRead.ReadBytes(32);
                            md5hash = ByteString(md_hash);
                            fin.Seek(0, SeekOrigin.Begin);
                            // The first five bytes are an ASCII signature, and only "cnote" and
                            // "cnotr" are accepted.
                            m_ID = ByteString(cRead.ReadBytes(5));
                            if ((m_ID != "cnote" & m_ID != "cnotr") | md5hash != g_hash)
                            {
                                MsgBody += "Warning! " + FI.FullName + " appears corrupt.\n\n";
                                invalidfiles++;
                                bFilesOK = false;
                            }
                            else
                            {
                                MsgBody += FI.FullName + " integrity intact.\n\n";
                                validfiles++;
                            }
                            cRead.Close();
                            fin.Close();
                        }
                        MsgBody = MsgBody + "\nValid Backup files: " + validfiles + "\nCorrupt Backup files: " + invalidfiles;
                        // The summary is also appended to the working .Plain file as an audit
                        // entry, with blank lines collapsed.
                        FileStream fAudit = new FileStream(CaseFile + ".Plain", FileMode.Append);
                        BinaryWriter wAudit = new BinaryWriter(fAudit);
                        string Header = MsgBody.Replace("\n\n", "\n");
                        WriteAudit(wAudit, Header);
                        wAudit.Close();
                        fAudit.Close();
                        Application.DoEvents();

                        if (bFilesOK)
                        {
                            MessageBox.Show(MsgBody, "Case File Backup Integrity Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show(MsgBody, "Case File Backup Integrity Test", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            
                        }
                    }
                }
                catch (UnauthorizedAccessException UAE)
                {
                    // Access and missing-directory errors go to the console only, and no message
                    // box is shown.
                    Console.WriteLine(UAE.Message);
                }
                catch (DirectoryNotFoundException DirE)
                {
                    Console.WriteLine(DirE.Message);
                }

                // Returns true whether or not a backup is corrupt. The outcome is reported only
                // through the message box and the audit entry.
                return true;
            }
            else
            {
                if (!MakeBackup)
                {
                    MessageBox.Show("CaseNotes is not currently configured to make backups of your case files.", "Case File Backup Integrity Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            return true;
        }

        public static string ConvertDate(long InDate)
        {
            // This is the inverse of ToBinary, and the result is formatted with the current
            // culture.
            return System.DateTime.FromBinary(InDate).ToString();
        }

        public static long ConvertDate(string InDate)
        {
            DateTime date;
            // On parse failure, date stays DateTime.MinValue, so invalid input stores that value
            // instead of throwing. Parsing uses the current culture, matching callers that build
            // the string with Convert.ToString(DateTime).
            DateTime.TryParse(InDate, out date);
            return date.ToBinary();
        }

        public static string ConvertDate(byte[] dArray)
        {
            string MM;
            string Date = "";
            int i = 0, j;
            // Convert to nice date string mm/dd/yyyy hh:mm:ss
            for (j = 0; j < 7; j++)
            {
                // Each byte becomes two decimal digits, so bytes must be 0 to 99. For example,
                // {1,2,3,4,5,6,7} gives "01020304050607".
                MM = Convert.ToString(dArray[i++]);
                if (MM.Length == 1)
                {
                    MM = "0";
                    MM += Convert.ToString(dArray[i - 1]);
                }
                Date += MM;
                MM = "";
            }
            // Now find out what the system thinks the date and time separators are.
            string UseDateSep = CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
            string UseTimeSep = CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
            // Insert date and time separators as appropriate.
            Date = Date.Insert(2, UseDateSep);
            Date = Date.Insert(5, UseDateSep);
            Date = Date.Insert(10, " ");
            Date = Date.Insert(13, UseTimeSep);
            Date = Date.Insert(16, UseTimeSep);
            return Date;
        }

        public static bool IsNumeric(string anyString)
        {
            if (anyString == null)
            {
                anyString = "";
            }

            if (anyString.Length > 0)
            {
                double dummyOut = 0;
                // An empty culture name gives the invariant culture, so '.' is the decimal point
                // whatever the system settings. NumberStyles.Any also accepts currency symbols,
                // thousands separators, parentheses and exponents. Null and empty input return
                // false.
                CultureInfo MyCInfo = new CultureInfo("", true);

                return double.TryParse(anyString, NumberStyles.Any, MyCInfo.NumberFormat, out dummyOut);
            }
            else
            {
                return false;
            }
        }

        public static void WriteAudit(BinaryWriter bw, string LogEntry)
        {
            // The date passes through a string, so fractional seconds are dropped before ToBinary.
            string AuditDate = Convert.ToString(System.DateTime.Now);
            Int64 uDate = ConvertDate(AuditDate);
            // ExistAuditData holds 8000 entries; AuditNum is incremented after use and must stay
            // below that.
            ExistAuditData[AuditNum++] = AuditDate + "\n" + LogEntry;
            bw.Write("A1");
            bw.Write(uDate);
            bw.Write(LogEntry);
            // Only LogEntry is hashed, so the date is not covered; ReadAudit checks the same
            // value.
            bw.Write(GetMd5(LogEntry));
            // Make Audit dirty. Reset in procedures that don't want to write to audit file.
            AuditDirty = true;
            // DoEvents lets pending UI messages run here, so event handlers may run before the
            // caller continues.
            Application.DoEvents();
        }

        public static void ReadAudit(BinaryReader br, Audit Ad)
        {
            string EntryMD5 = null;
            // A marker other than "A1" is consumed and nothing else is read.
            Ad.Marker = br.ReadString();
            if (Ad.Marker == "A1")
            {
                // "OT" data stores a seven-byte date, and "NT" and "NR" store an Int64. For any
                // other DataVersion no date is read.
                if (DataVersion == "OT")
                {
                    // Read the seven bytes of time.
                    byte[] TheDate = br.ReadBytes(7);
                    Ad.AuditDate = ConvertDate(TheDate);
                }

                if (DataVersion == "NT" | DataVersion == "NR")
                {
                    Ad.lAuditDate = br.ReadInt64();
                    Ad.AuditDate = ConvertDate(Ad.lAuditDate);
                }

                Ad.LogEntry = br.ReadString();
                Ad.MD5Hash = br.ReadString();
                EntryMD5 = GetMd5(Ad.LogEntry);
                // A tampered entry is not added to ExistAuditData, and AuditValid stays false
                // until ClearCaseData.
                if (EntryMD5 != Ad.MD5Hash)
                {
                    MessageBox.Show("The following Audit log entry has been altered:\n" + Ad.LogEntry, "Tamper Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    AuditValid = false;
                    return;
                }
                ExistAuditData[AuditNum++] = Ad.AuditDate + "\n" + Ad.LogEntry;
            }
        }

        public static void ReadAudit(BinaryReader br, Audit Ad, string Marker)
        {
            // This is the special code for callers that already read the Marker.
            string EntryMD5 = null;
            Ad.Marker = Marker;
            if (Ad.Marker == "A1")
            {

                if (DataVersion == "OT")
                {
                    // Read the seven bytes of time.
                    byte[] TheDate = br.ReadBytes(7);
                    Ad.AuditDate = ConvertDate(TheDate);
                }

                if (DataVersion == "NT" | DataVersion == "NR")
                {
                    Ad.lAuditDate = br.ReadInt64();
                    Ad.AuditDate = ConvertDate(Ad.lAuditDate);
                }

                Ad.LogEntry = br.ReadString();
                Ad.MD5Hash = br.ReadString();
                EntryMD5 = GetMd5(Ad.LogEntry);
                if (EntryMD5 != Ad.MD5Hash)
                {
                    MessageBox.Show("The following Audit log entry has been altered:\n" + Ad.LogEntry, "Tamper Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    AuditValid = false;
                    return;
                }
                ExistAuditData[AuditNum++] = Ad.AuditDate + "\n" + Ad.LogEntry;
            }
        }

        public static void UpdateFileHash()
        {
            FileStream StreamUpdate = new FileStream(CaseFile + ".Plain", FileMode.Open, FileAccess.Read);
            BinaryReader ReadUpdate = new BinaryReader(StreamUpdate);
            // Hashes everything except the last 33 bytes, which are the current trailing hash
            // string. The new hash is then appended after it.
            int md5start = (int)ReadUpdate.BaseStream.Length - 33;
            byte[] ReadHash = ReadUpdate.ReadBytes(md5start);
            string getCode = GetMd5(ReadHash);
            ReadUpdate.Close();
            StreamUpdate.Close();
            StreamUpdate = new FileStream(CaseFile + ".Plain", FileMode.Append);
            BinaryWriter WriteGetHash = new BinaryWriter(StreamUpdate);
            WriteGetHash.Write(getCode);
            WriteGetHash.Close();
            StreamUpdate.Close();
            Application.DoEvents();
            // Only make audit dirty if we have added to the note file.
            AuditDirty = true;
        }   // End method UpdateFileHash()
    } // End class CaseLib

    /// <summary>
    /// One audit record as filled by ReadAudit. lAuditDate is set only for "NT" and "NR" data.
    /// </summary>
    public class Audit
    {
        public string Marker;
        public long lAuditDate;
        public string AuditDate;
        public string LogEntry;
        public string MD5Hash;
    }

    /// <summary>
    /// Shows the wait cursor for the lifetime of an instance; meant for a using block.
    /// </summary>
    public class HourGlass : IDisposable
    {
        public HourGlass()
        {
            Enabled = true;
        }

        /// <summary>
        /// Enabled is static and application-wide, so disposing any HourGlass clears the wait
        /// cursor even if another one is still in use.
        /// </summary>
        public void Dispose()
        {
            Enabled = false;
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, IntPtr wp, IntPtr lp);

        public static bool Enabled
        {
            get
            {
                return Application.UseWaitCursor;
            }
            set
            {
                // Returning early when nothing changes skips a redundant cursor message.
                if (value == Application.UseWaitCursor) return;

                Application.UseWaitCursor = value;
                Form f = Form.ActiveForm;

                // Sending the message makes the cursor change show without waiting for the mouse
                // to move.
                if (f != null && f.Handle != null) // Send WM_SETCURSOR
                {
                    SendMessage(f.Handle, 0x20, f.Handle, (IntPtr)1);		// 0x20 == WM_SETCURSOR, 1 = HTCLIENT (4 = sizing)
                }
            }
        }
    };
}
