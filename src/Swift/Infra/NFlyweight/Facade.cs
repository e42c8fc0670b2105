/*
 * Base for typed flyweight access. The constructor reads the FlyweightAttribute on TFlyweight and
 * passes its Sort to a new Container and to a Loader that fills that container.
 */
using System;
using Swift.Infra.NSheet;

namespace Swift.Infra.NFlyweight {
	public abstract class Facade<TFlyweight> where TFlyweight:AFlyweight, new() {
		private Loader          loader;
		private Container<TFlyweight> container;
	
		public Facade(IExtend extend = null) {
			// TFlyweight must carry FlyweightAttribute; if it does not, attr is null and reading
			// Sort throws.
			var attr = (FlyweightAttribute)Attribute.GetCustomAttribute(typeof(TFlyweight), typeof(FlyweightAttribute));
			container = new Container<TFlyweight>(attr.Sort);
			loader    = new Loader(container, attr.Sort, extend);
		}

		public Container<TFlyweight> Container {
			get { return container; }
		}

		public void SetSerializer(ISerializer serializer) {
			loader.Serializer = serializer;
		}

		public FileTable OpenFileTable(FileTable.Type type, bool forceDeserialize = false) {
			return loader.OpenFileTable(type, forceDeserialize);
		}
	}
}
