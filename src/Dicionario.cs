/*
 * Translates fixed interface labels into the language selected for the machine. Callers pass a
 * Portuguese label as the lookup key, and the single static method compares it against a built-in
 * list of keys grouped as login, menu and dashboard labels. On a match it reads the active
 * language code from Motor.ConfiguracaoMaquina.Idioma.Codigo: 1 gives back the key itself, 2 the
 * English text and 3 the French text. Unknown labels, codes other than 1 to 3, and any exception
 * all return the input unchanged, so callers receive text to display instead of an error. The
 * class keeps no state of its own.
 */
using System;

namespace SyneVo
{
    /// <summary>
    /// Holds no fields and is never instantiated by the shown code; all lookups go through the
    /// static Idioma method, so the only state that shapes its output is the language code read
    /// from Motor.
    /// </summary>
    public class Dicionario
    {
        /// <summary>
        /// Finds the translation with a linear run of independent if blocks, one per key, each
        /// using string.Equals, which is ordinal and case sensitive. Accents, capitals, spaces and
        /// punctuation must match the key exactly. For example, Idioma("Senha") returns "Password"
        /// when the code is 2, while Idioma("senha") or Idioma("Senha ") matches nothing and comes
        /// back as typed. The language code is read again in every branch rather than cached, so
        /// the result reflects the configuration at the moment of each comparison.
        /// </summary>
        public static string Idioma(string Texto)
        {
            // The try/catch covers every failure in the lookup. A null Texto makes the first
            // Equals call throw, and the catch hands the same null back. If reading the language
            // code throws, the untranslated key is returned. A caller therefore cannot tell a
            // failed lookup apart from a label that has no translation.
            try
            {
                #region Login
                // Each entry follows one pattern: an outer test for the exact key, then inner
                // tests for codes 1, 2 and 3. The outer blocks are not chained with else. When a
                // key matches but the code is outside 1 to 3, no return happens, and control keeps
                // testing the remaining keys, none of which can match. It then reaches the final
                // return Texto, so an unsupported code yields the Portuguese key.
                if (Texto.Equals("Faça seu login para entrar"))
                {
                    // Code 1 returns the key string itself. Entries therefore act as their own
                    // Portuguese text, and the key text has to be kept identical to what should
                    // appear on screen in that language.
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "Faça seu login para entrar";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        // Adding a language means adding another else-if branch under every entry.
                        // Any entry left without the new branch falls through and shows the
                        // Portuguese key for that label, with no error raised.
                        return "Log in to enter";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "Connectez-vous pour participer";
                    }
                }

                // Worked trace: with the code set to 3, Idioma("Utilizador") fails the first key
                // test, matches here, skips the code 1 and code 2 branches and returns
                // "Utilisateur". With the code set to 0, it matches here but returns nothing, runs
                // through the later tests and ends with "Utilizador".
                if (Texto.Equals("Utilizador"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "Utilizador";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "User";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "Utilisateur";
                    }
                }

                // The key is matched as a whole word with exact capitals. A label built as
                // "Senha:" with a colon, or in upper case, will not match and is returned
                // unchanged by the fallback.
                if (Texto.Equals("Senha"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "Senha";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "Password";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "Mot de passe";
                    }
                }

                // The question mark is part of the key. A caller passing "Esqueceu a sua senha"
                // without it gets the Portuguese text back in every language.
                if (Texto.Equals("Esqueceu a sua senha?"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "Esqueceu a sua senha?";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "Forgot your password?";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "Mot de passe oublié?";
                    }
                }

                // This is the last of the login labels. Its English and French results differ in
                // wording from the key, so a screen that shows the key in English usually means
                // the caller's string does not match this key exactly.
                if (Texto.Equals("Entrar no Sistema"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "Entrar no Sistema";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "Login to the System";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "Connectez-vous au système";
                    }
                }
                #endregion

                #region Menu
                // Menu keys are written in capitals and must be passed in capitals; "Dashboard" in
                // title case would not match here. Codes 1 and 2 give the same text, so an English
                // screen shows "DASHBOARD" whether or not this entry was reached.
                if (Texto.Equals("DASHBOARD"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "DASHBOARD";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "DASHBOARD";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "TABLEAU DE BORD";
                    }
                }

                // Example for the menu entries: with code 2, Idioma("TESOURARIA") returns
                // "TREASURY". With code 1, the key comes back as the display text. An unlisted
                // menu caption such as "TESOURARIA GERAL" falls through every test and is shown
                // untranslated.
                if (Texto.Equals("TESOURARIA"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "TESOURARIA";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "TREASURY";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "TRÉSORERIE";
                    }
                }

                // Accented capitals in the French result are returned as written, so whatever
                // renders the text has to handle non-ASCII characters.
                if (Texto.Equals("PEDAGOGIA"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "PEDAGOGIA";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "PEDAGOGY";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "PÉDAGOGIE";
                    }
                }

                // The key contains an accented capital I. Ordinal comparison treats "LOGISTICA"
                // without the accent as a different string, so only the accented form is
                // translated.
                if (Texto.Equals("LOGÍSTICA"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "LOGÍSTICA";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "LOGISTICS";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "LOGISTIQUE";
                    }
                }

                // Multi-word keys require the single space between words. Double spaces or a
                // trailing space make the comparison fail and the key is returned untranslated.
                if (Texto.Equals("RECURSOS HUMANOS"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "RECURSOS HUMANOS";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "HUMAN RESOURCES";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "RESSOURCES HUMAINES";
                    }
                }

                // As with the other menu entries, the result keeps the key's capitals in every
                // language. Code that changes the case of labels should do so after translation,
                // because the lookup itself would fail on a case-changed key.
                if (Texto.Equals("CONTABILIDADE"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "CONTABILIDADE";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "ACCOUNTING";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "COMPTABILITÉ";
                    }
                }

                // Codes 2 and 3 both return "FINANCE", so this result alone cannot show whether
                // English or French is active.
                if (Texto.Equals("FINANÇAS"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "FINANÇAS";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "FINANCE";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "FINANCE";
                    }
                }

                // Worked trace: with code 3, Idioma("RELATÓRIOS") returns "RAPPORTS". If the code
                // is 4, this entry matches but no inner branch does, and the method ends by
                // returning "RELATÓRIOS".
                if (Texto.Equals("RELATÓRIOS"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "RELATÓRIOS";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "REPORTS";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "RAPPORTS";
                    }
                }

                // This is the last menu entry. The following entries use sentence case instead of
                // capitals, so the same word in different case counts as a separate key and needs
                // its own entry.
                if (Texto.Equals("CONFIGURAÇÕES"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "CONFIGURAÇÕES";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "SETTINGS";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "PARAMÈTRES";
                    }
                }
                #endregion

                #region Dashboard
                // The dashboard keys use sentence case and the spelling "Facturamento". A caller
                // using a different spelling of the word gets it back unchanged in every language.
                if (Texto.Equals("Facturamento"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "Facturamento";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "Billing";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "Facturation";
                    }
                }

                // With code 3 this returns "Frais", with code 2 "Costs". Any other code, or a key
                // such as "Custo" in the singular, falls back to the caller's own text.
                if (Texto.Equals("Custos"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "Custos";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "Costs";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "Frais";
                    }
                }

                // The key includes the capital M in the second word exactly as shown. "Margem
                // comercial" in lower case would not match.
                if (Texto.Equals("Margem Comercial"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "Margem Comercial";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "Commercial Margin";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "Marge commerciale";
                    }
                }

                // The French result starts with an accented capital E. Callers that sort or
                // compare the returned labels will see it order differently from the unaccented
                // keys.
                if (Texto.Equals("Estudantes"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "Estudantes";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "Students";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "Étudiants";
                    }
                }

                // Each dashboard entry maps one key to three results. Callers should translate
                // each label separately rather than joining words first, since the longer string
                // would not be a key.
                if (Texto.Equals("Professores"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "Professores";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "Teachers";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "Enseignants";
                    }
                }

                // This key is a phrase with spaces, so text formatting such as adding a date or
                // colon to the label must happen after the call, not before it.
                if (Texto.Equals("Pagamentos do dia"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "Pagamentos do dia";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "Payments of the day";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "Paiements du jour";
                    }
                }

                // Worked trace: with code 2, Idioma("Tipos de Cursos") returns "Types of Courses".
                // With code 1 the key itself is returned, and "Tipos de cursos" in lower case
                // would skip this entry.
                if (Texto.Equals("Tipos de Cursos"))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "Tipos de Cursos";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "Types of Courses";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "Types de cours";
                    }
                }
                #endregion

                #region Menu Pedagogia
                #region Títulos grupo
                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }
                #endregion

                #region Opções
                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }

                if (Texto.Equals(""))
                {
                    if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 1)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 2)
                    {
                        return "";
                    }
                    else if (Motor.ConfiguracaoMaquina.Idioma.Codigo == 3)
                    {
                        return "";
                    }
                }
                #endregion
                #endregion

                // This is reached for any key not listed above and for a listed key when the
                // language code is not 1, 2 or 3. Returning the input keeps the interface showing
                // readable Portuguese text instead of an empty label.
                return Texto;
            }
            catch (Exception)
            {
                // Any exception thrown during the lookup ends here. Returning Texto makes the
                // failure silent: a null input yields null, and a valid key yields itself
                // untranslated.
                return Texto;
            }
        }
    }
}
