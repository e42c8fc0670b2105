namespace NGameObject.NObject.NStatic {
    using global::System.Collections.Generic;
    using UnityEngine;
    using NBase.NObject;

    /// <summary>
    /// 대사 데이터 관리자
    /// </summary>
    public class Language
    {
        public Language()
        {
        }

        /// <summary>
        /// <code>AssetBundle</code>
        /// </summary>
        public NBase.NObject.Package Package { get; set; }
        /// <summary>
        /// <code>csv</code>
        /// </summary>
        private NGameProcess.NStatic.NFunction.TableLoader.Folder folder;
        /// <summary>
        /// This object cache keyed by name starts empty.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> dicObject = new Dictionary<string, UnityEngine.Object>();

        /// <summary>
        /// 지문 테이블 파일, 폴더, 경로. Resources.Load로 호출한다.
        /// <param name="name">Table1폴더에 있는 csv 테이블 폴더 이름을 제외한 파일명</param>
        /// </summary>
        public NGameProcess.NStatic.NFunction.TableLoader.Folder CreateFolder(string name)
        {
            // A folder that fails to open is discarded, so Folder is null and the caller receives
            // null.
            this.folder = new NGameProcess.NStatic.NFunction.TableLoader.Folder(name);
            bool result = this.folder.Open();
            if (result == false) this.folder = null;
            return this.folder;
        }
        /// <summary>
        /// 지문 테이블 파일, 폴더 Resources를 사용한다.
        /// </summary>
        public NGameProcess.NStatic.NFunction.TableLoader.Folder Folder { get { return this.folder; } }
    }
}
