using System;

namespace EvbeVia
{
    /// <summary>
    /// Repassa as gravacoes de um Database (creditos, apostado, premiado) a quem ouve.
    /// </summary>
    public class DatabaseHandler
    {
        public event Action<Database, int> OnSetCredits;
        public event Action<Database, int> OnSetApostado;
        public event Action<Database, int> OnSetPremiado;

        public void RaiseOnSetCredits(Database db, int val) { if (OnSetCredits != null) OnSetCredits(db, val); }
        public void RaiseOnSetApostado(Database db, int val) { if (OnSetApostado != null) OnSetApostado(db, val); }
        public void RaiseOnSetPremiado(Database db, int val) { if (OnSetPremiado != null) OnSetPremiado(db, val); }
    }
}
