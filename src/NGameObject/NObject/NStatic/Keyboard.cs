namespace NGameObject.NObject.NStatic {
    /// <summary>
    /// 키보드 입력 데이터
    /// </summary>
    public class Keyboard
    {
        /// <summary>
        /// isInputEnd marks that the text was submitted rather than still being edited.
        /// </summary>
        public delegate void InputCallback(string text, bool isInputEnd);
        public bool IsEnable = false;
        public InputCallback CallbackInput;
        public Keyboard()
        {
        }
        /// <summary>
        /// 받아들인 문자열
        /// </summary>
        public string InputText { get; set; }
        /// <summary>
        /// 버퍼1
        /// IME 등으로 문자를 입력하는 중, 재 조합된 문자열을 임시 보관. 조합 완료되면 Input에 추가되고 리셋된다.
        /// </summary>
        public string Buffer0 { get; set; }
        /// <summary>
        /// 버퍼2. <c>Buffer1</c>
        /// </summary>
        public string Buffer1 { get; set; }
    }
}
