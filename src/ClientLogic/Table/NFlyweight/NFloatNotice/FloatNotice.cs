/*
 * Builds the "Client.FloatNotice" table, where each Flyweight row holds an index, a code, a base
 * height, width and height pairs for three layout variants, an RGB color and a resource path.
 * After a row is loaded, the Extend hook registers the resource path with the shared asset
 * container and precomputes Height from the three variant heights. Static is the singleton facade
 * for the table and is built with that Extend, which is how the hook is attached. Static's
 * Instance is created the first time it is read.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Swift.Infra.IO;


using NBase.NObject.NFlyweight;

using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

using Swift.Infra.NSheet;

namespace ClientLogic.Table.NFlyweight.NFloatNotice
{
    public class FloatNotice
    {
        [Flyweight("Client.FloatNotice")]
        public class Flyweight : AFlyweight
        {

            /// <summary>
            /// Index
            /// </summary>
            public Index              Index;

            /// <summary>
            /// Code
            /// </summary>
            public Code               Code;

            /// <summary>
            /// 원본높이
            /// </summary>
            public Integer            OriginY;

            /// <summary>
            /// 와이드 폭
            /// </summary>
            public Integer            W_Width;

            /// <summary>
            /// 와이드 높이
            /// </summary>
            public Integer            W_Height;

            /// <summary>
            /// Small MidFix 폭
            /// </summary>
            public Integer            C_Width;

            /// <summary>
            /// Small MidFix 높이
            /// </summary>
            public Integer            C_Height;

            /// <summary>
            /// Mid FixX 폭
            /// </summary>
            public Integer            E_Width;

            /// <summary>
            /// Mid FixX 높이
            /// </summary>
            public Integer            E_Height;


            /// <summary>
            /// R
            /// </summary>
            public Integer            R;

            /// <summary>
            /// G
            /// </summary>
            public Integer            G;

            /// <summary>
            /// B
            /// </summary>
            public Integer            B;

            /// <summary>
            /// 리소스 패스
            /// </summary>
            public Text               ResourcePath;


            /// <summary>
            /// Not a sheet column, since no column name is bound to it. OnAfterLoad fills it from
            /// ResourcePath, so it holds no asset before that hook has run.
            /// </summary>
            public Asset      AssetFlyweight;


            /// <summary>
            /// A plain derived int, not read from the sheet. OnAfterLoad sets it to the tallest of
            /// the three variant heights.
            /// </summary>
            public int                Height;


            public Flyweight()
            {
                // Each column field is created with the name string it is registered under and
                // with this flyweight as its owner.
                Index          = new Index     ("Index"            , this);
                Code           = new Code      ("Code"             , this);
                OriginY        = new Integer   ("OriginY"          , this);
                W_Width        = new Integer   ("W_Width"          , this);
                W_Height       = new Integer   ("W_Height"         , this);
                C_Width        = new Integer   ("C_Width"          , this);
                C_Height       = new Integer   ("C_Height"         , this);
                E_Width        = new Integer   ("E_Width"          , this);
                E_Height       = new Integer   ("E_Height"         , this);

                R              = new Integer   ("R"                , this);
                G              = new Integer   ("G"                , this);
                B              = new Integer   ("B"                , this);


                ResourcePath   = new Text      ("ResourcePath"     , this);
            }
        }




        private class Extend : IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                // The as cast gives null when the flyweight is some other type, and the next line
                // would then throw NullReferenceException.
                var item = flyweight as Flyweight;

                // Registers the row's resource path in the asset container shared by all tables
                // and keeps the returned Asset on the row.
                item.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(item.ResourcePath.Value, false);


                // Mathf.Max takes the largest of its arguments. For example, W_Height 40, C_Height
                // 60 and E_Height 50 give a Height of 60.
                item.Height = Mathf.Max(item.W_Height.Value, item.C_Height.Value, item.E_Height.Value);

            }


            /// <summary>
            /// No work is needed after linking or validation, so both hooks are left empty.
            /// </summary>
            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }

        public class Static : Facade<Flyweight>
        {

            public Static() : base(new Extend())
            {

            }

            private static Static instance = null;
            public static Static Instance
            {
                get
                {
                    // The instance is created on the first read. Every later read returns that
                    // same object, and with it the same Extend.
                    if (instance == null)
                    {
                        instance = new Static();
                    }

                    return instance;
                }
            }


        }

    }
}
