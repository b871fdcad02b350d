using System;

using System.Runtime.Serialization;

namespace LinearDesktop.Controller
{
    //  lets a data file that this program saved be read back as the types it was saved from,
    //  and no other, so that a changed file can't make objects of any other type
    class SavedDataBinder : SerializationBinder
    {
        Type[] saved_types;

        public SavedDataBinder(params Type[] types)
        {
            saved_types = types;
        }

        public override Type BindToType(String assemblyName, String typeName)
        {
            foreach (Type saved_type in saved_types)
            {
                if (saved_type.FullName.Equals(typeName))
                    return saved_type;
            }
            throw new SerializationException(typeName + " is not a type of saved data");
        }
    }
}
