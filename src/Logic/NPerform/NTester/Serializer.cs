/*
 * Dumps one part of client state as XML for inspection. Each static helper builds a Serializer for
 * one Type and runs it at once. Execute wraps that part's Serialize output in a root element named
 * after the type and passes the finished text to the OnXmlMessage event.
 */
using System;
using System.Text;
using System.Xml;
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;
using Logic.NFeature ;

namespace Logic.NPerform.NTester
{
    public class Serializer : ICommand
    {
        public enum Type { Channel , Account , User , AgentContainer } 

        Type type ;

        public Serializer( Type type )
        {
            this.type = type ;
        }

        public static void SerializeChannel()
        {
            Serializer command = new Serializer( Type.Channel );
            command.Execute();
        }

        public static void SerializeAccount()
        {
            Serializer command = new Serializer( Type.Account );
            command.Execute();
        }
        public static void SerializeUser()
        {
            Serializer command = new Serializer( Type.User );
            command.Execute();
        }
        public static void SerializeAgentContainer()
        {
            Serializer command = new Serializer( Type.AgentContainer );
            command.Execute();
        }


        public string Description
        {
            get
            {
                return string.Format( "Develop.Serializer : {0}" , type ) ;
            }
        }

        
        
        public void Execute()
        {
            StringBuilder builder = new StringBuilder();

            // Disposing the XmlWriter at the end of the using block flushes it into the builder,
            // so builder.ToString is read only after the block.
            using( XmlWriter writer = XmlWriter.Create( builder ) )
            {
                writer.WriteStartDocument();
                // The root element name is the enum name, e.g. Type.User produces <User>.
                writer.WriteStartElement( type.ToString() );

                switch( type )
                {
                    case Type.Channel :
                        Static.Entity.GameServer.Serialize( writer ) ;
                        break ;
                    case Type.Account :
                        Static.Entity.Account.Serialize( writer ) ;
                        break ;
                    case Type.AgentContainer :
                    {
                        // Each agent writes its own elements under the same root, in the order the
                        // container enumerates them.
                        foreach(var pair in NFeature.NAgent.Static.Container)
                        {
                            pair.Value.Serialize(writer);
                        }
                        break ;
                    }
                    case Type.User :
                        Static.Entity.User.Serialize( writer ) ;
                        break ;
                }
                
                writer.WriteEndElement();

                writer.WriteEndDocument();
            } 
            // The event receives the complete document, including the XML declaration written by
            // WriteStartDocument.
            NEvent.Static.Base.OnXmlMessage(builder.ToString()) ;
        } 

    }
}
