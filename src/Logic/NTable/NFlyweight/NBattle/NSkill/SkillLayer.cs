/*
 * Declares the SkillLayer table: a row schema of Code, Index, RequiredLevel and two text columns,
 * an Extend whose hooks do nothing, and a singleton Static facade joining them.
 * Skill.BinaryFlyweight holds a reference to this Flyweight.
 */
namespace Logic.NTable.NFlyweight.NBattle.NSkill
{
    #region [ Flyweight ]
    public class SkillLayer
    {
        /// <summary>
        /// Row schema registered under "SkillLayer". None of its columns gets SetDefault or
        /// SetNullable.
        /// </summary>
        [Swift.Infra.NFlyweight.Flyweight("SkillLayer")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            // schema
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Integer RequiredLevel;
            public Swift.Infra.NFlyweight.Text Language;
            public Swift.Infra.NFlyweight.Text UILanguage;

            public Flyweight()
            {
                this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
                this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
                this.RequiredLevel = new Swift.Infra.NFlyweight.Integer("RequiredLevel", this);
                this.Language = new Swift.Infra.NFlyweight.Text("Language", this);
                this.UILanguage = new Swift.Infra.NFlyweight.Text("UILanguage", this);
            }
        }
        #endregion


        #region [ Extend ]
        /// <summary>
        /// All three hooks are empty, so loading, linking and validating add no derived state to
        /// these rows.
        /// </summary>
        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }
        #endregion


        #region [ Static ]
        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            /// <summary>
            /// Single shared instance built by the static initializer with the empty Extend. Unlike
            /// Skill.Static, it sets up no binary container or serializer.
            /// </summary>
            private static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }

            public Static() : base(new Extend())
            {
            }
        }
        #endregion
    }
}
