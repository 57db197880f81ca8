/*
 * Element definition whose ObjectType resolves the inherited Type string through TypeLoader on
 * every read, without caching the result.
 */
using System;




using SOLRELIO.Util;

namespace SOLRELIO.Configuration

{
    [Serializable]

    public class TypeDefinition : ElementDefinition

    {

        #region Accessors

        public Type ObjectType

        {

            get

            {

                return TypeLoader.LoadType(Type);

            }

        }

        #endregion

        public TypeDefinition()

        {

        }

    }

}
