/*
 * Keeps a singleton list of file entries that load bytes from the streaming-assets or
 * persistent-data path and write bytes into fixed subfolders of those paths. ReadAsync either
 * starts a read at once or queues it as ReadRequest when the concurrent read limit is reached.
 * Update then advances queued and running reads each frame: it pulls from a WWW request when the
 * base path contains "://" and otherwise reads a FileStream in chunks. Callers poll CheckReadEnd,
 * then fetch the bytes with GetBinData, and the entry stays listed until DeleteFsData or
 * DeleteFsDataAll removes it. Read and Write do the same work synchronously, and the wallpaper
 * helpers encode a bundled texture to PNG and save it per platform.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Every public method is static and reaches its state through
/// SingletonMonoBehaviour&lt;FileManager&gt;.Instance, so Start on that instance must have run
/// first: m_FsData and m_ApplicationPath are created only there.
/// </summary>
public class FileManager : SingletonMonoBehaviour<FileManager> {

	//======================================================
	//### 定数
	//! クラス名
	const string c_ClassName = "FileManager";
	/// <summary>
	/// Start copies these defaults into the m_ fields, and the Set methods can change those fields
	/// afterwards. With c_ReadMax at 1, only one read runs at a time unless SetReadMax raises it.
	/// </summary>
	private const int c_ReadMax		= 1;
	private const int c_WriteMax	= 1;
	/// <summary>
	/// 1024 * 1024 = 1,048,576 bytes, the largest chunk Update reads from one FileStream per frame.
	/// </summary>
	private const int c_ReadByteMax = 1024 * 1024;
	private const int c_WriteByteMax = 1024 * 1024;


	//======================================================
	//### メンバ変数
	//! 同時に読める最大数
	private int m_ReadMax;
	//! 同時に書ける最大数
	private int m_WriteMax;
	//! 同時に読める最大サイズ
	private int m_ReadByteMax;
	//! 同時に書ける最大サイズ
	private int m_WriteByteMax;
	/// <summary>
	/// Holds every read and write entry in one list, looked up by m_FullPath. Read entries stay
	/// here after finishing so their bytes can be fetched, while Write removes its own entry before
	/// returning.
	/// </summary>
	private List<FsData> m_FsData;

	/// <summary>
	/// Base paths indexed by eAppPath and filled in Start. A base path containing "://" is treated
	/// as a URL and read through WWW instead of FileStream.
	/// </summary>
	private string[] m_ApplicationPath;


	//======================================================
	//### 構造体
	//! パス識別ID
	public enum eAppPath {
		/// <summary>
		/// The values index m_ApplicationPath, so they must stay 0-based and below Max.
		/// </summary>
		streamingAssets		= 0,
		persistentData		= 1,
		//! 最大
		Max					= 2
	};

	//! デバイスID
	public enum eDevice {
		//! 不明
		Non = 0,
		//! WWW
		WWW,
		//! system.io
		SystemIO,
		//! 最大
		Max,
	};

	//! 読み込みフォルダID
	public enum eFolderR {
		//! Bin
		Bin = 0,
		//! Save
		Save,
		//! Voice
		Voice,
		/// <summary>
		/// Each position in eFolderR must match the entry at the same index in m_ReadFolderName.
		/// GenPnt is 3 here but 2 in eFolderW, so read and write ids for the same folder are not
		/// interchangeable.
		/// </summary>
		GenPnt,
		//! 最大
		Max,
	};


	//! 書き込みフォルダID
	public enum eFolderW {
		//! Save
		Save = 0,
		//! Voice
		Voice,
		/// <summary>
		/// Indexes m_WriteFolderName, so the order must match that table.
		/// </summary>
		GenPnt,
		//! 最大
		Max,
	};


	//! フォルダ名
	static private string[] m_ReadFolderName = {
		"/Bin/",
		"/Save/",
		"/Voice/",
		"/GenPnt/",
	};


	//! フォルダ名
	static private string[] m_WriteFolderName = {
		"/Save/",
		"/Voice/",
		"/GenPnt/",
	};


	//! 処理ステータス
	public enum eStatus {
		/// <summary>
		/// A read entry goes to ReadRequest when queued or to ReadStart, then to ReadIn while data
		/// arrives, then to ReadEnd once m_BinData holds the whole file. A write entry goes
		/// WriteStart, WriteIn, WriteEnd. GetReadNum counts ReadStart and ReadIn, and GetWriteNum
		/// counts WriteStart and WriteIn.
		/// </summary>
		Non = 0,
		ReadRequest,
		ReadStart,
		ReadIn,
		ReadEnd,
		WriteRequest,
		WriteStart,
		WriteIn,
		WriteEnd,
		//! 最大
		Max,
	};


	//! ファイルストリーム
	class FsData {
		/// <summary>
		/// One entry per file. m_UseDevice tells which of m_WWW or m_Fs is live. m_ProcessSize
		/// counts the bytes moved so far toward m_FileLength, and m_BinData is either the full-size
		/// buffer or the WWW bytes once the request is done.
		/// </summary>
		public eDevice		m_UseDevice;
		public FileStream	m_Fs;
		public WWW			m_WWW;
		public eAppPath		m_ApplicationPathId;
		public eStatus		m_Status;
		public string		m_FullPath;
		public long			m_FileLength;
		public byte[]		m_BinData;
		public long			m_ProcessSize;

		/// <summary>
		/// m_FullPath is only the folder plus the name, such as "/Save/" + file_name, and never
		/// includes the base path; the base is added from m_ApplicationPathId when the stream or
		/// request opens. Because "/Save/" and the other folders appear in both tables, a read
		/// entry and a write entry for the same folder and name get the same m_FullPath.
		/// </summary>
		public FsData(eAppPath app_path_id, eFolderR folder_id, string file_name) {
			m_FullPath			= FileManager.m_ReadFolderName[ (int)folder_id ] + file_name;
			m_Status			= eStatus.Non;
			m_UseDevice			= eDevice.Non;
			m_ApplicationPathId	= app_path_id;
		}

		public FsData(eAppPath app_path_id, eFolderW folder_id, string file_name) {
			m_FullPath			= FileManager.m_WriteFolderName[ (int)folder_id ] + file_name;
			m_Status			= eStatus.Non;
			m_UseDevice			= eDevice.Non;
			m_ApplicationPathId	= app_path_id;
		}
	}

	
	//======================================================


	public FileManager() {
	}


	// Use this for initialization
	void Start() {
		//初期化
		m_ReadMax		= c_ReadMax;
		m_WriteMax		= c_WriteMax;
		m_ReadByteMax	= c_ReadByteMax;
		m_WriteByteMax	= c_WriteByteMax;

		if( m_FsData != null ) {
			m_FsData = null;
		}

		m_FsData = new List<FsData>();

		m_ApplicationPath = new string[(int)eAppPath.Max];

		// On some platforms streamingAssetsPath is a URL-style path, which the "://" checks
		// elsewhere look for; persistentDataPath is a plain directory.
		m_ApplicationPath[ (int)eAppPath.streamingAssets ] = Application.streamingAssetsPath;
		m_ApplicationPath[ (int)eAppPath.persistentData ] = Application.persistentDataPath;

	}
	

	// Update is called once per frame
	void LateUpdate() {
	}



	void FixedUpdate () {

	}


	/// <summary>
	/// Advances entries once per frame: a running read is polled or reads one chunk, and queued
	/// ReadRequest entries are started while GetReadNum stays below m_ReadMax. Each entry gets only
	/// one case per pass, so an entry started here is processed as ReadIn from the next frame on.
	/// </summary>
	void Update () {
		//### ローカル変数宣言
		int read_size;
		long read_byte;
		bool read_req_flag = true;

		//リストは要るかチェック
		if( m_FsData != null ) {
			if( m_FsData.Count > 0 ) {
				// read_req_flag is set here and rechecked after each start. With m_ReadMax 1 and
				// one read already running, no queued entry starts this frame. With m_ReadMax 0
				// the flag is always false, so queued entries never start.
				if( GetReadNum() >= m_ReadMax ) {
					read_req_flag = false;
				}

				//読込み
				for( int cnt = 0; cnt < m_FsData.Count; cnt ++ ) {
					switch( m_FsData[ cnt ].m_Status ) {
						case	eStatus.ReadIn:
							switch( m_FsData[ cnt ].m_UseDevice ) {
								case	eDevice.WWW:
									//終了判定
									if( m_FsData[ cnt ].m_WWW.isDone == true ) {
										// For WWW the length is known only when the download
										// finishes, so m_FileLength is set here from the bytes
										// received.
										m_FsData[ cnt ].m_BinData = m_FsData[ cnt ].m_WWW.bytes;
										m_FsData[ cnt ].m_Status = eStatus.ReadEnd;
										m_FsData[ cnt ].m_FileLength = m_FsData[ cnt ].m_BinData.Length;
										m_FsData[ cnt ].m_WWW.Dispose();
									}
									break;

								case	eDevice.SystemIO:
									// Takes the remaining bytes, capped at m_ReadByteMax. Example:
									// a 2,621,440-byte file with a 1,048,576 cap reads 1,048,576,
									// then 1,048,576, then 524,288 bytes over three frames. A
									// zero-length file reads 0 bytes and reaches ReadEnd on the
									// first pass.
									read_byte = m_FsData[ cnt ].m_FileLength - m_FsData[ cnt ].m_ProcessSize;

									if( read_byte > m_ReadByteMax ) {
										read_byte = m_ReadByteMax;
									}

									read_size = m_FsData[ cnt ].m_Fs.Read(
										 m_FsData[ cnt ].m_BinData,
										 (int)m_FsData[ cnt ].m_ProcessSize,
										 (int)read_byte
									);

									// m_ProcessSize advances by the requested chunk size,
									// read_byte, and the ReadEnd test below compares it to
									// m_FileLength for equality.
									m_FsData[ cnt ].m_ProcessSize += read_byte;

									if( m_FsData[ cnt ].m_FileLength == m_FsData[ cnt ].m_ProcessSize ) {
										m_FsData[ cnt ].m_Status = eStatus.ReadEnd;
										m_FsData[ cnt ].m_Fs.Dispose();
									}

									break;

								default:
									break;
							}
							break;
						// A queued entry is opened by RequestReadStart at the same list index. The
						// limit is then rechecked, so any later ReadRequest entries in this pass
						// wait once m_ReadMax is reached.
						case	eStatus.ReadRequest:
							if( read_req_flag == true ) {
								RequestReadStart( cnt );

								if( GetReadNum() >= m_ReadMax ) {
									read_req_flag = false;
								}
							}
							break;
					}			//switch last
				}				//for last
			}					//if last
		}						//if last
	}



	/// <summary>
	/// The limits are read each time a check runs, so a new value applies from the next ReadAsync
	/// call or Update.
	/// </summary>
	static public void SetReadMax( int read_max ) {
		SingletonMonoBehaviour<FileManager>.Instance.m_ReadMax = read_max;
	}


	static public void SetWriteMax( int write_max ) {
		SingletonMonoBehaviour<FileManager>.Instance.m_WriteMax = write_max;
	}


	static public void SetReadByteMax( int read_byte_max ) {
		SingletonMonoBehaviour<FileManager>.Instance.m_ReadByteMax = read_byte_max;
	}


	static public void SetWriteByteMax( int write_byte_max ) {
		SingletonMonoBehaviour<FileManager>.Instance.m_WriteByteMax = write_byte_max;
	}



	static public int GetReadMax() {
		return SingletonMonoBehaviour<FileManager>.Instance.m_ReadMax;
	}


	static public int GetWriteMax() {
		return SingletonMonoBehaviour<FileManager>.Instance.m_WriteMax;
	}


	static public int GetReadByteMax() {
		return SingletonMonoBehaviour<FileManager>.Instance.m_ReadByteMax;
	}


	static public int GetWriteByteMax() {
		return SingletonMonoBehaviour<FileManager>.Instance.m_WriteByteMax;
	}



	/// <summary>
	/// Counts entries in ReadStart or ReadIn across the whole list. Finished ReadEnd entries and
	/// queued ReadRequest entries are not counted, and the result is 0 when the list is empty or
	/// null.
	/// </summary>
	static public int GetReadNum() {
		//### ローカル変数
		int			num;

		num = 0;

		if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData != null ) {
			if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count > 0 ) {
				for( int cnt = 0; cnt < SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count; cnt ++ ) {
					if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_Status == eStatus.ReadStart ||
						SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_Status == eStatus.ReadIn
					) {
						num ++;
					}
				}
			}
		}

		return num;
	}


	/// <summary>
	/// Counts WriteStart and WriteIn entries. Write sets WriteEnd and removes its entry before
	/// returning, so a synchronous write is never counted afterwards.
	/// </summary>
	static public int GetWriteNum() {
		//### ローカル変数
		int			num;

		num = 0;

		if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData != null ) {
			if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count > 0 ) {
				for( int cnt = 0; cnt < SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count; cnt ++ ) {
					if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_Status == eStatus.WriteStart ||
						SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_Status == eStatus.WriteIn
					) {
						num ++;
					}
				}
			}
		}

		return num;
	}



	//! ファイルの読み込み開始
	//! @param	folder_id
	//! @param	file_name
	//! @return
	//! - true		依頼できた
	//! - false		依頼できなかった
	static public bool ReadAsync( eAppPath app_path_id, eFolderR folder_id, string file_name ) {
		//パラメーター判定
		if( folder_id >= eFolderR.Max ) {
			//読めない
			return false;
		}

		//すでに読み込んでいるか?
		if( FindFsData( folder_id, file_name ) != null ) {
			// Any existing entry for this folder and name, whether finished or not, counts as
			// already requested. The request is not repeated, and the caller keeps polling that
			// same entry.
			return	true;
		}

		if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData != null ) {
			// At the limit the entry is queued as ReadRequest and nothing is opened yet; Update
			// starts it later. Below the limit, ReadStart opens it now and can throw if the file
			// cannot be opened.
			if( GetReadNum() >= SingletonMonoBehaviour<FileManager>.Instance.m_ReadMax ) {
				//読み込み中に入れておく
				SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Add( new FsData( app_path_id, folder_id, file_name ) );
				int add_idx = SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count - 1;
				SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ add_idx ].m_Status = eStatus.ReadRequest;
				SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ add_idx ].m_FileLength = 0;
				SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ add_idx ].m_BinData = null;
			}
			else {
				//読み込める
				ReadStart( app_path_id, folder_id, file_name );
			}
		}
		else {
			//読み込める
			ReadStart( app_path_id, folder_id, file_name );
		}

		// true means the request was accepted, not that the file exists or has been read.
		return	true;
	}



	/// <summary>
	/// Returns true only when an entry exists and its status is ReadEnd. A missing entry and one
	/// still loading both give false.
	/// </summary>
	static public bool CheckReadEnd( eFolderR folder_id, string file_name ) {
		//### ローカル変数
		FsData	fs			= null;

		fs = FindFsData( folder_id, file_name );

		if( fs != null ) {
			if( fs.m_Status == eStatus.ReadEnd ) {
				return true;
			}
		}

		return false;
	}




	static public bool ExistFolder( eAppPath app_path_id, eFolderR folder_id ) {
		if( folder_id >= eFolderR.Max ) {
			//読めない
			return false;
		}

		// A URL base path cannot be checked with Directory.Exists, so the folder is reported as
		// existing without any check.
		if(SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)app_path_id ].Contains("://")) {
			//https, http 
			return true;
		}
	
        return System.IO.Directory.Exists(
	        SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)app_path_id ] + m_ReadFolderName[ (int)folder_id ]
		);
	}


	static public bool ExistFile( eAppPath app_path_id, eFolderR folder_id, string file_name ) {
		if( folder_id >= eFolderR.Max ) {
			//読めない
			return false;
		}

		// Same URL shortcut as ExistFolder: when the base path contains "://", this returns true
		// even for a file that is not there.
		if(SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)app_path_id ].Contains("://")) {
			//https, http 
			return true;
		}
	
        return File.Exists(
	        SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)app_path_id ] + m_ReadFolderName[ (int)folder_id ] + file_name
		);
	}


	/// <summary>
	/// The write-folder overloads have no URL shortcut and always ask the file system.
	/// </summary>
	static public bool ExistFolder( eAppPath app_path_id, eFolderW folder_id ) {
		if( folder_id >= eFolderW.Max ) {
			//読めない
			return false;
		}

        return System.IO.Directory.Exists(
	        SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)app_path_id ] + m_WriteFolderName[ (int)folder_id ]
		);
	}


	static public bool ExistFile( eAppPath app_path_id, eFolderW folder_id, string file_name ) {
		if( folder_id >= eFolderW.Max ) {
			//読めない
			return false;
		}

        return File.Exists(
	        SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)app_path_id ] + m_WriteFolderName[ (int)folder_id ] + file_name
		);
	}




	/// <summary>
	/// Builds the same path form that Delete and ExistFile use: base path + write folder + name,
	/// for example persistentDataPath + "/Save/" + file_name. Returns null for an out-of-range
	/// folder id.
	/// </summary>
	static public string GetFullPath( eAppPath app_path_id, eFolderW folder_id, string file_name ) {
		if( folder_id >= eFolderW.Max ) {
			//読めない
			return null;
		}

		return	SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)app_path_id ] + m_WriteFolderName[ (int)folder_id ] + file_name;
	}




	//! ファイルの読み込み
	//! @note		リードリクエストは一旦保留とし、、このメソッドはファイルアクセス制限を無視して読みこみを行うメソッドとして使用する。
	//!				アプリケーション起動時にAssetのメタデータとBinDataを読み込む時などに使用する。
	//! @param		パス識別ID
	//! @param		フォルダ名
	//! @param		ファイル名
	//! @return		true:読み込み成功	false:読み込み失敗
	static public bool Read( eAppPath app_path_id, eFolderR folder_id, string file_name ) {
		//### ローカル変数宣言
		int		fs_index;

		//パラメーター判定
		if( folder_id >= eFolderR.Max ) {
			//読めない
			return false;
		}

		//ファイル存在しているか
		if( ExistFile( app_path_id, folder_id, file_name ) == false ) {
			// Existence is checked first, so a missing local file returns false here instead of
			// making ReadStart throw. For a URL base path, ExistFile is always true.
			return false;
		}


		//すでに読み込んでいるか?
		if( FindFsData( folder_id, file_name ) != null ) {
			// If an entry is already present, even one still in ReadIn from ReadAsync, this
			// returns true without waiting for it.
			return	true;
		}
		
		// ReadStart adds the entry without checking m_ReadMax, so this read runs alongside any
		// asynchronous ones.
		fs_index = ReadStart( app_path_id, folder_id, file_name );

		if( SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_ApplicationPathId ].Contains("://") ) {
			// Blocks the calling thread in a spin loop until the WWW request reports isDone.
			while(SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_WWW.isDone == false) {
			}

			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_BinData = SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_WWW.bytes;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_FileLength = SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_BinData.Length;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_Status = eStatus.ReadEnd;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_WWW.Dispose();
		}
		else {
			// A single Read call fills the buffer that ReadStart allocated with the whole
			// m_FileLength, ignoring m_ReadByteMax. The entry stays in the list in ReadEnd so
			// GetBinData can return it.
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_Fs.Read(
				 SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_BinData,
				 0,
				 (int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_FileLength
			);

			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_ProcessSize = SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_FileLength;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_Status = eStatus.ReadEnd;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_Fs.Dispose();
		}

		return	true;
	}



	//! ファイルへの書き込み
	//! @note		リードリクエストは一旦保留とし、、このメソッドはファイルアクセス制限を無視して書きこみを行うメソッドとして使用する。
	//! @param		フォルダ名
	//! @param		ファイル名
	//! @return		true:書き込み成功	false:書き込み失敗
	static public bool Write( eAppPath app_path_id, eFolderW folder_id, string file_name, byte[] buff, bool add_day_time = false ) {
		//### ローカル変数宣言
		int		fs_index;

		//パラメーター判定
		if( folder_id >= eFolderW.Max ) {
			//書けない
			return false;
		}

		// WriteStart creates the folder when it is missing and opens the file with
		// FileMode.Create, which replaces any existing file of that name.
		fs_index = WriteStart( app_path_id, folder_id, file_name, buff, add_day_time );

		// All of buff is written in one call, since WriteStart set m_FileLength to buff.Length.
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_Fs.Write(
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_BinData,
			0,
			(int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_FileLength
		);

		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_ProcessSize = SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_FileLength;
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_Status = eStatus.WriteEnd;
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ fs_index ].m_Fs.Dispose();
		// The entry is removed right after the stream closes, so no write entry outlives Write.
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData.RemoveAt( fs_index );

		return	true;
	}



	/// <summary>
	/// Returns bytes only for an entry in ReadEnd that was opened through WWW or SystemIO. It
	/// returns null while loading, when no entry exists, or for any other device. The array
	/// returned is the entry's own m_BinData field, not a copy.
	/// </summary>
	static public byte[] GetBinData( eFolderR folder_id, string file_name ) {
		//### ローカル変数
		FsData	fs			= null;

		fs = FindFsData( folder_id, file_name );

		if( fs != null ) {
			if( fs.m_Status == eStatus.ReadEnd ) {
				switch( fs.m_UseDevice ) {
					case	eDevice.WWW:
						return	fs.m_BinData;

					case	eDevice.SystemIO:
						return	fs.m_BinData;

					default:
						break;
				}
			}
		}

		return null;
	}



	/// <summary>
	/// Uses the same conditions as GetBinData and returns m_FileLength cast to int, or 0 otherwise.
	/// A result of 0 cannot tell an empty file from a missing one.
	/// </summary>
	static public int GetBinLength( eFolderR folder_id, string file_name ) {
		//### ローカル変数
		FsData	fs			= null;

		fs = FindFsData( folder_id, file_name );

		if( fs != null ) {
			if( fs.m_Status == eStatus.ReadEnd ) {
				switch( fs.m_UseDevice ) {
					case	eDevice.WWW:
						return	(int)fs.m_FileLength;

					case	eDevice.SystemIO:
						return	(int)fs.m_FileLength;

					default:
						break;
				}
			}
		}

		return 0;
	}



	/// <summary>
	/// Reports the device of any matching entry in any status, and Non when there is none. A queued
	/// ReadRequest entry also reports Non, because its device is set only when it starts.
	/// </summary>
	static public eDevice GetUseDevice( eFolderR folder_id, string file_name ) {
		//### ローカル変数
		FsData	fs			= null;

		fs = FindFsData( folder_id, file_name );

		if( fs != null ) {
			return	fs.m_UseDevice;
		}

		return eDevice.Non;
	}




	/// <summary>
	/// Removes the first entry whose m_FullPath matches. Its WWW or FileStream is disposed only
	/// when it is in ReadIn, since a ReadEnd entry already had its handle disposed when it
	/// finished.
	/// </summary>
	static public void DeleteFsData( eFolderR folder_id, string file_name ) {
		//### ローカル変数
		int cnt;

		if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData != null ) {
			if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count > 0 ) {
				for( cnt = 0; cnt < SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count; cnt ++ ) {
					if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_FullPath == m_ReadFolderName[ (int)folder_id ] + file_name ) {
						if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_Status == eStatus.ReadIn ) {
							switch( SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_UseDevice ) {
								case	eDevice.WWW:
									SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_WWW.Dispose();
									break;

								case	eDevice.SystemIO:
									SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_Fs.Dispose();
									break;

								default:
									break;
							}
						}

						SingletonMonoBehaviour<FileManager>.Instance.m_FsData.RemoveAt( cnt );
						break;
					}
				}
			}
		}
	}


	/// <summary>
	/// Write-folder form: the FileStream is disposed only for an entry in WriteIn.
	/// </summary>
	static public void DeleteFsData( eFolderW folder_id, string file_name ) {
		//### ローカル変数
		int cnt;

		if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData != null ) {
			if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count > 0 ) {
				for( cnt = 0; cnt < SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count; cnt ++ ) {
					if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_FullPath == m_WriteFolderName[ (int)folder_id ] + file_name ) {
						if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_Status == eStatus.WriteIn ) {
							SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_Fs.Dispose();
						}

						SingletonMonoBehaviour<FileManager>.Instance.m_FsData.RemoveAt( cnt );
						break;
					}
				}
			}
		}
	}


	static public void DeleteFsDataAll() {
		//### ローカル変数
		int cnt;

		if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData != null ) {
			if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count > 0 ) {
				// cnt++, cnt-- leaves cnt at 0, so each pass handles and removes the first entry
				// until the list is empty.
				for( cnt = 0; cnt < SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count; cnt ++, cnt-- ) {
					if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_Status == eStatus.ReadIn ) {
						switch( SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_UseDevice ) {
							case	eDevice.WWW:
								SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_WWW.Dispose();
								break;

							case	eDevice.SystemIO:
								SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_Fs.Dispose();
								break;

							default:
								break;
						}
					}
					else
					if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_Status == eStatus.WriteIn ) {
						SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_Fs.Dispose();
					}

					SingletonMonoBehaviour<FileManager>.Instance.m_FsData.RemoveAt( cnt );
				}
			}
		}
	}





	/// <summary>
	/// Deletes base path + write folder + name only when ExistFile finds the file. Returns false
	/// when there was nothing to delete.
	/// </summary>
	static public bool Delete( eAppPath app_path_id, eFolderW folder_id, string file_name ) {
		if( ExistFile( app_path_id, folder_id, file_name ) == true ) {
			File.Delete( SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)app_path_id ] + m_WriteFolderName[ (int)folder_id ] + file_name );
			return	true;
		}

		return	false;
	}



	/// <summary>
	/// Linear search comparing m_FullPath with read folder + name. Neither the base path id nor the
	/// read/write direction is compared, so the same name under streamingAssets and persistentData,
	/// or a write entry in the same folder, matches the same entry.
	/// </summary>
	static private FsData FindFsData( eFolderR folder_id, string file_name ) {
		//### ローカル変数
		int cnt;
		
		if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData != null ) {
			if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count > 0 ) {
				for( cnt = 0; cnt < SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count; cnt ++ ) {
					if( SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ].m_FullPath == m_ReadFolderName[ (int)folder_id ] + file_name ) {
						return SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ cnt ];
					}
				}
			}
		}

		return null;
	}



	/// <summary>
	/// Appends a new entry, opens it at once and returns its list index. That index stays valid
	/// only until an entry before it is removed.
	/// </summary>
	static private int ReadStart(
		  eAppPath app_path_id
		, eFolderR folder_id
		, string file_name
	) {
		//### ローカル変数
		int addIdx			= 0;

		//読み込み中に入れておく
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Add(
			new FsData( app_path_id, folder_id, file_name )
		);

		addIdx = SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count - 1;

		//初期化
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Status = eStatus.ReadStart;
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FileLength = 0;
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_BinData = null;

		// A "://" base path is loaded through WWW, which needs no size up front. A plain path
		// opens a FileStream and allocates m_BinData to the full file length so that Update or
		// Read can fill it.
		if( SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ApplicationPathId ].Contains("://") ) {
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_WWW = null;

			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_WWW = new WWW( (
				SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ApplicationPathId ] + SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FullPath
			) );

			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Status = eStatus.ReadIn;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_UseDevice = eDevice.WWW;

			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FileLength = 0;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_BinData = null;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ProcessSize = 0;
		}
		else {
			try {
				SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Fs = new FileStream(
					 SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ApplicationPathId ] + SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FullPath,
					 FileMode.Open,
					 FileAccess.Read
				);
			}
			catch {
				// If the open fails, the entry is removed before rethrowing. Otherwise FindFsData
				// would still return it, and later ReadAsync or Read calls would treat the file as
				// already requested.
				SingletonMonoBehaviour<FileManager>.Instance.m_FsData.RemoveAt( addIdx );
				throw;
			}

			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Status = eStatus.ReadIn;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_UseDevice = eDevice.SystemIO;

			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FileLength = SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Fs.Length;
			// The buffer is sized from the stream length, so the whole file must fit in one array.
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_BinData = new byte[ SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FileLength ];
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ProcessSize = 0;
		}

		return addIdx;
	}


	//! ファイルを読み込む
	//! @param		データの登録位置
	//! @return		読込みに成功したか
	static private bool RequestReadStart( int index ) {
		//### ローカル変数
		int addIdx			= index;

		// Opens, in place at the given index, an entry that ReadAsync queued, using the same WWW
		// or FileStream setup as ReadStart, and always returns true.
		if( SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ApplicationPathId ].Contains("://") ) {
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_WWW = null;

			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_WWW = new WWW(
				SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ApplicationPathId ] + SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FullPath
			);

			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Status = eStatus.ReadIn;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_UseDevice = eDevice.WWW;

			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FileLength = 0;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_BinData = null;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ProcessSize = 0;
		}
		else {
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Fs = new FileStream(
				 SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ApplicationPathId ] + SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FullPath,
				 FileMode.Open,
				 FileAccess.Read
			);

			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Status = eStatus.ReadIn;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_UseDevice = eDevice.SystemIO;

			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FileLength = SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Fs.Length;
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_BinData = new byte[ SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FileLength ];
			SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ProcessSize = 0;
		}

		return true;
	}


	static private int WriteStart(
		  eAppPath app_path_id
		, eFolderW folder_id
		, string file_name
		, byte[] buff
		, bool add_day_time
	) {
		//### ローカル変数
		int addIdx	= 0;

		// The stamp follows the whole name, after any extension: with the yyyyMMdd_HHmmss format,
		// a name ending in .dat gets 15 more characters after .dat.
		if( add_day_time == true ) {
			//時分秒
			file_name = file_name + System.DateTime.Now.ToString( "yyyyMMdd_HHmmss" );
		}
		
		//書き込み中に入れておく
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Add(
			new FsData( app_path_id, folder_id, file_name )
		);

		addIdx = SingletonMonoBehaviour<FileManager>.Instance.m_FsData.Count - 1;

		//初期化
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Status = eStatus.WriteStart;
		// m_BinData refers to the caller's buff, and Write reads from it directly.
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FileLength = buff.Length;
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_BinData = buff;

		//フォルダ存在しているか?
		if( System.IO.Directory.Exists(
			  SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ApplicationPathId ] + m_WriteFolderName[ (int)folder_id ]
		) == false ) {
			//セーブフォルダ作る
			System.IO.Directory.CreateDirectory(
				SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ApplicationPathId ] + m_WriteFolderName[ (int)folder_id ]
			);
		}

		// Opened only after the folder exists, because FileMode.Create makes the file but not its
		// directory.
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Fs = new FileStream(
			 SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ApplicationPathId ] + "/" + SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FullPath,
			 FileMode.Create,
			 FileAccess.Write
		);

		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Status = eStatus.WriteIn;
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_UseDevice = eDevice.SystemIO;

		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ProcessSize = 0;

		return addIdx;
	}


	/// <summary>
	/// Opens a write stream for the existing entry at the given index with FileMode.Create and
	/// marks it WriteIn. Unlike WriteStart, it does not create the folder.
	/// </summary>
	static private bool RequestWriteStart( int index ) {
		//### ローカル変数
		int addIdx		= index;

		//初期化
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Fs = new FileStream(
			SingletonMonoBehaviour<FileManager>.Instance.m_ApplicationPath[ (int)SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ApplicationPathId ] + SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_FullPath,
			FileMode.Create,
			FileAccess.Write
		);

		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_Status = eStatus.WriteIn;
		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_UseDevice = eDevice.SystemIO;

		SingletonMonoBehaviour<FileManager>.Instance.m_FsData[ addIdx ].m_ProcessSize = 0;

		return true;
	}


	/// <summary>
	/// Numbers 0 to 7 select entries "01" to "08" of galviro_kakusa; for example, 2 picks "03" and
	/// loads the resource "texture/galviroWP03". The PNG is then saved per platform, and
	/// result_message holds either the saved path or the reason for failure.
	/// </summary>
	static public bool SaveWallPaper( int wall_paper_no, ref string result_message ) {
		string[]		galviro_kakusa = {"01","02","03","04","05","06","07","08"};

		if( wall_paper_no > 7 ) {
			result_message = "壁紙の指定間違い";
			return false;
		}

		//テクスチャ読み込み
		Texture2D texture = (Texture2D)Resources.Load( "texture/galviroWP" + galviro_kakusa[wall_paper_no] );
		// Resources.Load returns null when no resource has that path, and the cast then yields
		// null.
		if( texture == null ) {
			result_message = "テクスチャ読み込み失敗";
			return false;
		}

		byte[] pngData = texture.EncodeToPNG();
		if( pngData == null ) {
			result_message = "png 変換失敗";
			return false;
		}

		string savePath = string.Empty;

		//Android
		if( SystemInfo.operatingSystem.Contains("Android") ) {
			//Android固有だが /storage/emulated/0/

			string sdcard_path = string.Empty;

			savePath = Application.persistentDataPath;

			// The external storage root is whatever precedes "/Android/data/" in
			// persistentDataPath. Example: "/storage/emulated/0/Android/data/<package>/files"
			// gives "/storage/emulated/0", so the file goes to "/storage/emulated/0/DCIM/Camera/".
			// An index of 0 or -1 is treated as failure.
			int index = savePath.IndexOf( "/Android/data/" );
			if( index > 0 ) {
				sdcard_path = savePath.Substring(0, index);
				savePath = sdcard_path + "/DCIM/Camera/";
			}
			else {
				result_message = "パス取得失敗";
				return false;
			}

			savePath = savePath + "Galviro_wallpaper" + galviro_kakusa[wall_paper_no] + ".png";

			try {
				File.WriteAllBytes(savePath, pngData);
			}
			catch( System.Exception e ) {
				result_message = savePath + "\n" + e.Message;
				return false;
			}

			result_message = savePath;
			return true;
		}


		//iPhone
		if( SystemInfo.operatingSystem.Contains("iPhone") ) {
			string file_name = string.Empty;

			file_name = "Galviro_wallpaper" + galviro_kakusa[ wall_paper_no ] + ".png";

			//壁紙画像書き込み
			Write( eAppPath.persistentData, eFolderW.Save, file_name, pngData );
			// The PNG is first written into the persistent Save folder, and the native call then
			// copies it from that path. CheckSaveWallPaper deletes this copy once saving succeeds.
			string full_path = GetFullPath( eAppPath.persistentData, eFolderW.Save, file_name );

			//カメラロールへ保存
			NativePlugin.SavePngCameraRoll( full_path );

			result_message = full_path;

			// A nonzero IsAlbumAccess result gives false, even though the file was written and the
			// save was requested.
			if( NativePlugin.IsAlbumAccess() != 0 ) {
				return false;
			}

			return true;
		}


		//Unity Editor
		savePath = Application.persistentDataPath;
		savePath = savePath + "/Galviro_wallpaper" + galviro_kakusa[wall_paper_no] + ".png";

		try {
			File.WriteAllBytes(savePath, pngData);
		}
		catch( System.Exception e ) {
			result_message = savePath + "\n" + e.Message;
			return false;
		}

		result_message = savePath;
		return true;
	}



	//! 壁紙保存中かチェックする
	//! @param		$wall_paper_no	壁紙番号
	//! @param		$result_message	結果メッセージ
	//! @retval		0	保存中
	//! @retval		1	保存終了	成功
	//! @retval		2	保存終了	失敗
	static public int CheckSaveWallPaper( int wall_paper_no, ref string result_message ) {
		// Polled after SaveWallPaper with the same wall_paper_no. Android and other platforms
		// report 1 at once because their save was synchronous; only iPhone waits on the native
		// plugin.
		string[]		galviro_kakusa = {"01","02","03","04","05","06","07","08"};

		//壁紙番号チェック
		if( wall_paper_no > 7 ) {
			result_message = "壁紙の指定間違い";
			return 2;
		}

		string file_name = string.Empty;

		//Android
		if( SystemInfo.operatingSystem.Contains("Android") ) {
			//Androidに書き込みはUnity側で直接専用フォルダに吐き出して終了
			result_message = "Android...チェック完了";
			return 1;
		}


		//iPhone
		if( SystemInfo.operatingSystem.Contains("iPhone") ) {
			// Polled each call: 0 means still saving, so the caller should ask again, and 2 is a
			// failed save. After 1 the return value depends on album access.
			int ret = NativePlugin.IsSavePngCameraRoll();

			if( ret == 0 ) {
				result_message = "iOS...書き込み中";
			}
			else
			if( ret == 1 ) {
				result_message = "iOS...書き込み成功";
			}
			else
			if( ret == 2 ) {
				result_message = "iOS...書き込み失敗";
				return 2;
			}

			//壁紙画像書き込み中
			if( ret == 0 ) {
				return 0;
			}

			//アクセス許可の確認
			if( NativePlugin.IsAlbumAccess() != 0 ) {
				return 2;
			}

			// Uses the same name SaveWallPaper built, so the temporary copy in the persistent Save
			// folder is found and removed once the camera roll save has succeeded.
			file_name = "Galviro_wallpaper" + galviro_kakusa[ wall_paper_no ] + ".png";

			//一時保存ファイルの削除
			if( ExistFile( eAppPath.persistentData, eFolderW.Save, file_name ) ) {
				Delete( eAppPath.persistentData, eFolderW.Save, file_name );
			}

			return 1;
		}


		//Unity Editor
		result_message = "Unity Editor...チェック完了";
		return 1;
	}



}
