/*
 * Finds, creates, removes and advances packages held in the shared PackageContainer on
 * NObject.Static.Instance, and picks each package's starting state from the RemoteResource setting
 * and a branch Define flag. Search returns a registered package. For local resources, Search can
 * instead register a placeholder that already sits in the SyncState Loaded state. Create registers
 * a new package in an Init state and gives it OnDownload as its download callback. OnDownload
 * writes the received bytes to Package.rootPath plus the package path and reports the result to
 * the package's current state. Destroy and PostDownload also hand their work to that state object,
 * which decides the transitions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NObject = NBase.NObject;
using System.IO;
using NProcess = NBase.NProcess;

namespace NBase.NProcess.NPerform
{
	/// <summary>
	/// Has no fields of its own; every registry it reads or changes is on NObject.Static.Instance.
	/// </summary>
	public static class Package
	{
		/// <summary>
		/// パッケージ検索
		/// アセットバンドル対応でパッケージ名は /  は使われない .
		/// そしてキャメルケースになっている
		/// </summary>
		/// <param name='path'>
		/// パッケージ名
		/// </param>
		public static NObject.Package Search(string path)
		{
		 	// With RemoteResource on, a miss is returned as null and callers must handle it.
		 	NObject.Package p = NObject.Static.Instance.PackageContainer.Search(path);
			
			// ローカル参照かつNULLならローカルを作りましょう
			if(!NObject.Static.Instance.RemoteResource && p == null)
			{
				// The placeholder has an empty URL, version and CRC 0 and no callbacks, and starts
				// in SyncState Loaded, so it skips the Init states that Create sets and
				// SetDownload expects.
				NProcess.NPerform.NPackage.SyncState.Loaded l = NProcess.NPerform.NPackage.SyncState.Static.Instance.Loaded;
				p = new NObject.Package(path, string.Empty, l, 0, 0, null, null, null, null, null);
				// Registering the placeholder lets later lookups for the same path find this
				// instance instead of building another.
				NObject.Static.Instance.PackageContainer.Insert(p);
			}
			
			return p;
		}
		
		/// <summary>
		/// パッケージ検索
		/// </summary>
		/// <param name='assetFlyweight'>
		/// 指定アセット
		/// アセットバンドル対応でパッケージ名は /  は使われない .
		/// そしてキャメルケースになっている
		/// </param>
		public static NObject.Package Search(NObject.NFlyweight.Asset asset)
		{
			// With the Define flag set, lookup tries the asset's bundle name, then the empty-named
			// package, and last creates and registers an empty-named Loaded package, so this
			// branch never returns null.
			if(Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
			{
				NObject.Package pp = NObject.Static.Instance.PackageContainer.Search(asset.Bundle.Name);
				if(pp != null)
				{
					return pp;
				}
				
				// The empty-named package is a shared fallback: an asset whose bundle is not
				// registered resolves to the same package that local lookups use.
				NObject.Package p = NObject.Static.Instance.PackageContainer.Search(string.Empty);
				if(p != null)
				{
					return p;
				}

				// 存在しなき場合は無の無のパッケージ返却
				NProcess.NPerform.NPackage.SyncState.Loaded l = NProcess.NPerform.NPackage.SyncState.Static.Instance.Loaded;
				p = new NObject.Package(string.Empty, string.Empty, l, 0, 0, null, null, null, null, null);
				NObject.Static.Instance.PackageContainer.Insert(p);
				return p;
			}
			else if(!NObject.Static.Instance.RemoteResource)
			{
				// Local mode ignores the bundle name; every asset maps to the one empty-named
				// package, which is created on first use.
				NObject.Package p = NObject.Static.Instance.PackageContainer.Search(string.Empty);
				if(p != null)
				{
					return p;
				}

				// パッケージがNULLならローカルを作りましょう
				NProcess.NPerform.NPackage.SyncState.Loaded l = NProcess.NPerform.NPackage.SyncState.Static.Instance.Loaded;
				p = new NObject.Package(string.Empty, string.Empty, l, 0, 0, null, null, null, null, null);
				NObject.Static.Instance.PackageContainer.Insert(p);
				return p;
			}
			else
			{
				// Remote mode without the flag has no fallback and returns null for an
				// unregistered bundle; the AsyncLoad methods in Resource log that case and return
				// null.
				return NObject.Static.Instance.PackageContainer.Search(asset.Bundle.Name);
			}
		}
		
		/// <summary>
		/// パッケージ完全削除
		/// </summary>
		/// <param name='path'>
		/// パッケージ名
		/// </param>
		public static void Destroy(string path)
		{
			// Removal by name only happens with RemoteResource on; in local mode this call does
			// nothing.
			if(!NObject.Static.Instance.RemoteResource)
			{
				return;
			}
			
			NObject.Static.Instance.PackageContainer.Remove(path);
		}
		
		/// <summary>
		/// パッケージ作成
		/// </summary>
		/// <param name='path'>
		/// パッケージ名
		/// </param>
		public static NObject.Package Create(string path, string url, int version, uint crc, object pair = null, NObject.Downloader.Sort sort = null, NObject.Package.OnDownloadSuccess downloadSuccessEvent = null, NObject.Package.OnDownloadFailure downloadFailureEvent = null)
		{
			// AsyncState Init is the default; the Define flag takes precedence and picks
			// ProxyState, and otherwise local mode picks SyncState.
			NObject.Package.IState s = NProcess.NPerform.NPackage.AsyncState.Static.Instance.Init;
			if(Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
			{
				s = NProcess.NPerform.NPackage.ProxyState.Static.Instance.Init;
			}
			else if(!NObject.Static.Instance.RemoteResource)
			{
				s = NProcess.NPerform.NPackage.SyncState.Static.Instance.Init;
			}
			
			// OnDownload is stored as the package's download callback, so finished transfers for
			// this package come back through it; the package is registered before it is returned.
			NObject.Package p = new NObject.Package(path, url, s, version, crc, pair, sort, OnDownload, downloadSuccessEvent, downloadFailureEvent);
			NObject.Static.Instance.PackageContainer.Insert(p);
			return p;
		}
		
		/// <summary>
		/// パッケージ完全削除
		/// </summary>
		/// <param name='path'>
		/// パッケージ名
		/// </param>
		public static void Destroy(NObject.Package package)
		{
			// The package is taken out of the container before its state's Destroy runs, so
			// lookups no longer return it once teardown starts.
			Swift.Infra.Trace.Assert(package.DestroyWait == false);
			
			// パッケージリストから削除
			NObject.Static.Instance.PackageContainer.Remove(package.Path);
			
			// パッケージの破棄
			package.State.Destroy(package);
		}
		
		/// <summary>
		/// パッケージを継続している所
		/// 継続:パッケージはDLステートのままで終了を待っている。終了したらキャッシュステートにする
		/// </summary>
		public static void PostDownload(NObject.Package package)
		{
			// Only forwards to the current state; what continuing means is decided there.
			Swift.Infra.Trace.Assert(package.DestroyWait == false);
			
			// パッケージの継続
			package.State.PostDownload(package);
		}
		
		/// <summary>
		/// パッケージをダウンロードのオレオレ処理
		/// </summary>
		public static void SetDownload(NObject.Package package)
		{
			// Marks a package as downloaded from a file already on disk instead of fetching it, so
			// it must be called while the package is still in an Init state.
			if(Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06])
			{
				Swift.Infra.Trace.Assert(NProcess.NPerform.NPackage.ProxyState.Static.Instance.Init == package.State);
			}
			else
			{
				Swift.Infra.Trace.Assert(NProcess.NPerform.NPackage.AsyncState.Static.Instance.Init == package.State || NProcess.NPerform.NPackage.SyncState.Static.Instance.Init == package.State);
			}

			// The expected file is rootPath joined directly to the package path with no separator
			// added here; a missing file throws before any state change.
			if(!File.Exists(NObject.Package.rootPath + package.Path))
			{
				throw new Exception("Not Exist Package : " + package.Path);
			}
			
			// Async and Proxy packages move straight from Init to their Downloaded state; a
			// SyncState package in Init throws instead.
			if(NProcess.NPerform.NPackage.AsyncState.Static.Instance.Init == package.State)
			{
				package.State = NProcess.NPerform.NPackage.AsyncState.Static.Instance.Downloaded;
			}
			else if(NProcess.NPerform.NPackage.ProxyState.Static.Instance.Init == package.State)
			{
				package.State = NProcess.NPerform.NPackage.ProxyState.Static.Instance.Downloaded;
			}
			else if(NProcess.NPerform.NPackage.SyncState.Static.Instance.Init == package.State)
			{
				throw new Exception("Not Implement");
			}
		}
		
		/// <summary>
		/// Downloadコールバック
		/// </summary>
		private static void OnDownload(NObject.Downloader.IDownload download, NObject.Downloader.IWWW www, bool cancel)
		{
			// Any download that is not a Package is ignored, and no state is notified.
			NObject.Package package = download as NObject.Package;
			if(package == null)
			{
				return;
			}
			
			bool success = false;
			// error keeps the transfer's error unless a successful transfer then fails to save.
			string error = www.Error;
			
			// The trace is sent for every callback that gets this far, with the package's Bytes
			// and the current network reachability cast to int.
			Swift.Infra.Static.Trace.OnDownload(www.BytesDownloaded, "", www.Error, package.Bytes, (int)UnityEngine.Application.internetReachability);
			
			
			// Only an error-free transfer is written to disk; otherwise success stays false and
			// the transfer's error reaches the state unchanged. The cancel flag does not affect
			// the write and is only passed on.
			if(error == null)
			{
				// 書き込み属性を有効にしておく
				string path = NObject.Package.rootPath + package.Path;
				// Clearing ReadOnly first lets FileMode.Create overwrite an earlier copy; a
				// failure here is only reported, and the write below is still attempted.
				try
				{
					if(File.Exists(path))
					{
						FileAttributes attributes = File.GetAttributes(path);
						attributes = attributes & ~FileAttributes.ReadOnly;
						File.SetAttributes(path, attributes);
					}
				}
				catch(Exception e)
				{
					// Attributes are read again only for the report; if that read also fails, the
					// report shows 0.
					FileAttributes attributes = (FileAttributes)0;
					try
					{
						attributes = File.GetAttributes(path);
					}
					catch(Exception)
					{
					}
					Crittercism.LeaveBreadcrumb(string.Format("SetAttributes Failed. path:{0}", path));
					Crittercism.LeaveBreadcrumb(string.Format("SetAttributes Failed. attribute:{0}", attributes));
					Crittercism.LogHandledException(e);
				}
				
				// 容量チェックとローカルへの保存
				try
				{
					// For example, 40 MB free against a 50 MB download throws DiskFullException,
					// which the catch below turns into a write failure. The breadcrumb divides by
					// 1024 twice, so sizes under 1 MB show as 0.
					if(NGameProcess.NTitle.NState.LoadResourceReady.GetFreeBytes() < www.BytesDownloaded)
					{
						Crittercism.LeaveBreadcrumb(string.Format("Disk Full: {0}/{1}", (NGameProcess.NTitle.NState.LoadResourceReady.GetFreeBytes() / 1024 / 1024), (www.BytesDownloaded / 1024 / 1024)));
						throw new NGameProcess.NTitle.NState.LoadResourceReady.DiskFullException();
					}
					
					// FileMode.Create truncates an existing file, so a shorter download leaves no
					// old bytes at the end.
					using (FileStream fs = File.Open(path, FileMode.Create))
					using (BinaryWriter bw = new BinaryWriter(fs))
					{
						bw.Write(www.Bytes);
					}
					
					// success is set only after the writer and stream are disposed, so an
					// exception while flushing on dispose also counts as a write failure.
					success = true;
				}
				catch(Exception e)
				{
					success = false;
					
					if (File.Exists(path))
					{
						FileAttributes attributes = File.GetAttributes(path);
						Crittercism.LeaveBreadcrumb(string.Format("File attribute : {0}", attributes));
					}
					Crittercism.LeaveBreadcrumb(string.Format("Write Failed:{0} / size:{1} / diskMB:{2}", path, (www.BytesDownloaded / 1024 / 1024), (NGameProcess.NTitle.NState.LoadResourceReady.GetFreeBytes() / 1024 / 1024)));
					Crittercism.LogHandledException(e);
				}
				
				// 書き込みが失敗してたら消しとく
				if(success == false)
				{
					// The partial file is deleted so a later File.Exists check, such as the one in
					// SetDownload, does not find a truncated package; a failed delete is ignored.
					try
					{
						if(File.Exists(path)) File.Delete(path);
					}
					catch(Exception)
					{
					}
				}
				
				
				if(success == false)
				{
					// A save failure is reported to the state as this fixed key in place of the
					// transfer's null error.
					error = "UIWifiWarningPopup_Description_WriteFailure";
				}
			}

			// ステートにコールバック
			package.State.OnDownload(package, success, error, cancel);
		}
	}
}
