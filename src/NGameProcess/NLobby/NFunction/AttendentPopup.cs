namespace NGameProcess.NLobby.NFunction
{
    //====================================
    // 출석부
    //====================================
    public static class AttendentPopup
    {
        //===========================================================
        public static void Initialize()
        {
        }

        //===========================================================
        public static void Open()
        {
        }

        //===========================================================
        public static void Close()
        {
        }

        //===========================================================
        private static void LoadComplete(NBase.NObject.Resource.GameObject resource)
        {
        }

        //===========================================================
        private static void LoadComplete(NGameObject.NObject.NLobby.NControl.AttendentPopup objectControl)
        {
        }

        //===========================================================
        private static void BuildPopup(int attendentCount)
        {
        }
    }
}
