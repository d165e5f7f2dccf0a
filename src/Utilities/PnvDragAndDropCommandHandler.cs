using System;
using System.Collections;

using Siemens.Automation.ObjectFrame;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.CommonServices;
using Siemens.Automation.ObjectFrame.Meta;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;


namespace Siemens.Welrator.Hmi.WinCCIDB.Utilities
{
   /// <summary>
   /// Replaces the provider or consumer beneath a destination link with a new instance of the
   /// dragged object's type, carrying settings and property values over.
   /// </summary>
   internal class PnvDragAndDropCommandHandler
   {
      #region Class Variables 
      /// <summary>
      /// Name of the settings link.
      /// </summary>
      private const string SettingsLinkName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Settings";

      /// <summary>
      /// Name of the settings to consumer connection link.
      /// </summary>
      private const string ConsumerConnectionLinkName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.SettingsData.SettingsToConsumerConnectionData";

      /// <summary>
      /// Name of the provider link.
      /// </summary>
      private const string ProviderLinkName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Provider";

      /// <summary>
      /// Name of the consumer link.
      /// </summary>
      private const string ConsumerLinkName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Consumer";

      /// <summary>
      /// Name of the project manager DLC.
      /// </summary>
      private const string ProjectManagerDlcName = "Siemens.Automation.CommonServices.ProjectManager";

      /// <summary>
      /// Name of the core attribute "Name" property.
      /// </summary>
      private const string CoreAttributesNameProperty = "Siemens.Automation.ObjectFrame.ICoreAttributes.Name";

      /// <summary>
      /// Reference to the working context.
      /// </summary>
      private IWorkingContext m_WorkingContext;

      /// <summary>
      /// Reference to the source instance.
      /// </summary>
      private ICoreObject m_SrcCoreInstance;

      /// <summary>
      /// Reference to the source link instance.
      /// </summary>
      private ICoreObject m_SrcLinkCoreInstance;

      /// <summary>
      /// Reference to the destination instance.
      /// </summary>
      private ICoreObject m_DestCoreInstance;

      /// <summary>
      /// Reference to the destination link instance.
      /// </summary>
      private ICoreObject m_DestLinkCoreInstance;

      #endregion

      #region I-F

      /// <summary>
      /// Constructor of the class PnvDragAndDropCommandHandler
      /// </summary>
      /// <param name="workingContext">Working context</param>
      /// <param name="srcInstance">Source of the instance</param>
      /// <param name="destInstance">Destination of the instance</param>
      /// <param name="destLinkInstance">Destination link for the instance</param>
      /// <param name="srcLinkInstance">Source link for the instance</param>
      public PnvDragAndDropCommandHandler(
       IWorkingContext workingContext,
       ICoreObject srcInstance,
       ICoreObject destInstance,
       ICoreObject destLinkInstance,
       ICoreObject srcLinkInstance)
      {
         // All five references are required; the drag does nothing when any of them is null.
         m_WorkingContext = workingContext;
         m_SrcCoreInstance = srcInstance;
         m_DestCoreInstance = destInstance;
         m_DestLinkCoreInstance = destLinkInstance;
         m_SrcLinkCoreInstance = srcLinkInstance;
      }

      /// <summary>
      /// Method which will react on the drag.
      /// </summary>
      public void ChangeAttributeSetValuesOnDrag()
      {
         ICoreObject settingsToProviderConsumerLink = null;
         ICoreObject srcSettingsToProviderConsumerLink = null;
         try
         {
            if (m_DestCoreInstance != null && m_SrcCoreInstance != null
               && m_DestLinkCoreInstance != null && m_SrcLinkCoreInstance != null
               && m_WorkingContext != null)
            {
               // AutoCreate makes a settings object on either link if it has none, so both sides
               // always have one to work with.
               settingsToProviderConsumerLink = m_DestLinkCoreInstance.GetLinkedObject(SettingsLinkName, GetLinkedObjectsFlags.AutoCreate | GetLinkedObjectsFlags.NoWarnings);
               srcSettingsToProviderConsumerLink = m_SrcLinkCoreInstance.GetLinkedObject(SettingsLinkName, GetLinkedObjectsFlags.AutoCreate | GetLinkedObjectsFlags.NoWarnings);

               // Check whether Provide Consumer Object already exists, else create it.
               string objectTypeName = string.Empty;
               ICoreObject coreSettingsToProviderConsumerConnection = null;
               ICoreObject srcCoreSettingsToProviderConsumerConnection = null;

               // Snapshot of the destination connection's property values, taken before anything
               // is deleted, so they can be put back onto the recreated object.
               Hashtable settingsConsumerConnection = new Hashtable();

               // Get the Settings To Provider/Consumer Connection from the destination and store it.
               if (settingsToProviderConsumerLink != null)
               {
                  coreSettingsToProviderConsumerConnection = settingsToProviderConsumerLink.GetLinkedObject(ConsumerConnectionLinkName,
                     GetLinkedObjectsFlags.AutoCreate | GetLinkedObjectsFlags.NoWarnings);

                  IPropertyContainer settingsConsumerPropertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(coreSettingsToProviderConsumerConnection);
                  if (settingsConsumerPropertyContainer != null)
                  {
                     foreach (string propertyName in settingsConsumerPropertyContainer.Properties)
                     {
                        // A repeated property name makes Add throw ArgumentException, which ends
                        // the whole drag through the handler below.
                        settingsConsumerConnection.Add(propertyName, settingsConsumerPropertyContainer[propertyName].PropertyValue);
                     }
                  }
               }

               if (srcSettingsToProviderConsumerLink != null)
               {
                  // Get the Settings To Provider/Consumer Connection from the source.
                  srcCoreSettingsToProviderConsumerConnection = srcSettingsToProviderConsumerLink.GetLinkedObject(ConsumerConnectionLinkName,
                   GetLinkedObjectsFlags.AutoCreate | GetLinkedObjectsFlags.NoWarnings);
               }

               // Dropping onto a provider replaces the destination settings with a copy of the
               // source settings and keeps the destination's connection type; dropping onto a
               // consumer keeps the destination settings and takes the source's connection type.
               if (coreSettingsToProviderConsumerConnection != null && srcCoreSettingsToProviderConsumerConnection != null)
               {
                  // Check whether the destination is Provider or not.
                  if (m_DestCoreInstance.GetObjectType().Name.Contains("ProviderData"))
                  {
                     // Get  the type.
                     objectTypeName = coreSettingsToProviderConsumerConnection.GetObjectType().FullName;
                     if (srcSettingsToProviderConsumerLink != null)
                     {
                        // Delete the destination link.
                        ApplicationLogic.DeleteCoreObject(m_WorkingContext, settingsToProviderConsumerLink);

                        // Copy only if the source instances link is not null.
                        ICopyParams copyParams = new CopyParams(m_DestLinkCoreInstance);
                        // The copy goes under the destination link through the settings relation,
                        // taking the place of the settings deleted just before.
                        copyParams.Add(srcSettingsToProviderConsumerLink, new string[] { SettingsLinkName });
                        // Plain copy: the source settings stay on the source link.
                        copyParams.PreferredCopyStrategy = CopyStrategy.StandardCopy;

                        m_DestLinkCoreInstance.Context.CopyObjects(copyParams);
                     }
                  }
                  else
                  {
                     // Get the type.
                     objectTypeName = srcCoreSettingsToProviderConsumerConnection.GetObjectType().FullName;
                  }

                  // Create new SettingsToProvider/Consumer Object.
                  IProjectManager projManager = m_WorkingContext.DlcManager.Load(
                         ProjectManagerDlcName, true) as IProjectManager;

                  ICoreObject objProject = null;
                  if (projManager != null)
                     objProject = projManager.CurrentProject.ProjectContext.EnvironmentRootObject;

                  // Without a project root or a type name the connection object is not recreated.
                  if (objProject != null && !string.IsNullOrEmpty(objectTypeName))
                  {
                     IObjectTypeInfo connectionType = objProject.Context.Meta.GetObjectType(objectTypeName);

                     // Get the setting link again from the destination
                     settingsToProviderConsumerLink = m_DestLinkCoreInstance.GetLinkedObject(
                           SettingsLinkName,
                           GetLinkedObjectsFlags.AutoCreate | GetLinkedObjectsFlags.NoWarnings);

                     // Settings are fetched again because the object held earlier may have been
                     // deleted and replaced by the copy.
                     if (settingsToProviderConsumerLink != null)
                     {
                        // Get the type link
                        coreSettingsToProviderConsumerConnection = settingsToProviderConsumerLink.GetLinkedObject(ConsumerConnectionLinkName,
                        GetLinkedObjectsFlags.AutoCreate | GetLinkedObjectsFlags.NoWarnings);

                        // Delete the previously created type link
                        ApplicationLogic.DeleteCoreObject(m_WorkingContext, coreSettingsToProviderConsumerConnection);

                        // Create instance of target object type.
                        settingsToProviderConsumerLink.Context.CreateInstance(connectionType, settingsToProviderConsumerLink);

                        // Again get the type link
                        coreSettingsToProviderConsumerConnection = settingsToProviderConsumerLink.GetLinkedObject(ConsumerConnectionLinkName,
                        GetLinkedObjectsFlags.AutoCreate | GetLinkedObjectsFlags.NoWarnings);

                        // The connection was just deleted and recreated as connectionType; the
                        // snapshot restores the destination's earlier values onto it.
                        CopyCollectionValues(coreSettingsToProviderConsumerConnection, settingsConsumerConnection);

                        // Check  whether the destination instance is connection link and 
                        // if yes copy the source settings to that destination link instance.
                        // Else no need to do the settings copy.

                        // Logic added to handle the [ConsumerConnectionType] property of ConnectionLink
                        // (if the destination is ConnectionLink) when changing it to Provider

                        if (!m_DestCoreInstance.GetObjectType().Name.Contains("ProviderData"))
                        {
                           // Consumer case only: the attributes of the consumer connection type
                           // are carried from the source settings to the destination settings.
                           if (settingsToProviderConsumerLink.GetAttributeSet(typeof(ISettingsData), false) != null
                                 && srcSettingsToProviderConsumerLink.GetAttributeSet(typeof(ISettingsData), false) != null
                                 && srcSettingsToProviderConsumerLink != null)
                           {
                              ISettingsData destSettingsData = settingsToProviderConsumerLink.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData;
                              ISettingsData sourceSettingsData = srcSettingsToProviderConsumerLink.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData;
                              CopyAttributeSetValues(destSettingsData.ConsumerConnectionType, sourceSettingsData.ConsumerConnectionType);
                           }
                        }
                     }
                  }

                  // The old provider or consumer is deleted before the new instance of the dragged
                  // type is created under the destination link.
                  ApplicationLogic.DeleteCoreObject(m_WorkingContext, m_DestCoreInstance);

                  // Create an instance of the target type.
                  IObjectTypeInfo targetType = objProject.Context.Meta.GetObjectType(m_SrcCoreInstance.GetObjectType().FullName);

                  // Create new instance.
                  ICoreObject sourceNewInstance = m_DestLinkCoreInstance.Context.CreateInstance(targetType, m_DestLinkCoreInstance);

                  // The new instance is attached through the provider or consumer relation
                  // according to the destination's type name, then takes the dragged object's
                  // property values.
                  if (sourceNewInstance != null)
                  {
                     // Handling for provider/consumer.
                     if (m_DestCoreInstance.GetObjectType().Name.Contains("ProviderData"))
                     {
                        m_DestLinkCoreInstance.AddLink(ProviderLinkName, sourceNewInstance);
                     }
                     else
                     {
                        m_DestLinkCoreInstance.AddLink(ConsumerLinkName, sourceNewInstance);
                     }

                     // Copy the attribute set values of destination to source.
                     CopyAttributeSetValues(sourceNewInstance, m_SrcCoreInstance);
                  }
               }
            }
         }
         catch (ArgumentException)
         {
            // Invalid argument passed
            settingsToProviderConsumerLink = null;
            // ArgumentException and NotSupportedException end the drag without rethrowing;
            // deletions and copies already done stay in place, and other exceptions propagate.
            srcSettingsToProviderConsumerLink = null;
         }
         catch (NotSupportedException)
         {
            // Invalid operation
            settingsToProviderConsumerLink = null;
            srcSettingsToProviderConsumerLink = null;
         }
      }
    #endregion
    #region Class Functions

      /// <summary>
      /// Writes the snapshot back onto the connection; a null target or an empty snapshot changes
      /// nothing.
      /// </summary>
      private void CopyCollectionValues(ICoreObject destSettingsConsumerConnection, Hashtable settingConsumerConnection)
      {
         if (destSettingsConsumerConnection != null && settingConsumerConnection != null && settingConsumerConnection.Count > 0)
         {
            // Copy all the attribute set.
            IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(destSettingsConsumerConnection);
            if (propertyContainer != null)
            {
               if (propertyContainer[CoreAttributesNameProperty] != null && !propertyContainer[CoreAttributesNameProperty].ReadOnly)
               {
                  // The name is set first and only if writable; a snapshot without a name entry
                  // writes null.
                  propertyContainer[CoreAttributesNameProperty].PropertyValue = settingConsumerConnection[CoreAttributesNameProperty];
               }

               foreach (DictionaryEntry de in settingConsumerConnection)
               {
                  IPropertyAdapter property = propertyContainer[de.Key.ToString()];
                  // Null snapshot values and properties the target does not have are skipped.
                  if (property != null && de.Value != null)
                  {
                     // Core attribute properties are left out so that the name set above is not
                     // written again.
                     if (!de.Key.ToString().Contains(typeof(ICoreAttributes).FullName))
                     {
                        if (property.PropertyValue != de.Value)
                        {
                           property.PropertyValue = de.Value;
                        }
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Function to copy the destination attribute set value into the target node.
      /// </summary>
      /// <param name="targetNode">Node to which the attribute set values has to be copied</param>
      /// <param name="sourceNode">Node from where the attribute set values has to be copied</param>
      /// <returns>Success(true)\Failure(false)</returns>
      internal bool CopyAttributeSetValues(ICoreObject targetNode, ICoreObject sourceNode)
      {
         // Both nodes are required; a null node throws before anything is copied.
         if (targetNode == null)
         {
            throw new ArgumentNullException("targetNode");
         }
         else if (sourceNode == null)
         {
            throw new ArgumentNullException("sourceNode");
         }

         bool success = false;

         if (targetNode != null && sourceNode != null)
         {
            // Get the connection and port node property container.
            IPropertyContainer targetPropertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(targetNode);
            IPropertyContainer sourcePropertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(sourceNode);

            if (targetPropertyContainer != null && sourcePropertyContainer != null)
            {
               // Success once both containers exist; any source property the target lacks turns it
               // false, but copying continues for the rest.
               success = true;

               // Copy all the property values from source to destination
               if (targetPropertyContainer[CoreAttributesNameProperty] != null && !targetPropertyContainer[CoreAttributesNameProperty].ReadOnly)
               {
                  // The name is copied first and only when the target's name is writable.
                  targetPropertyContainer[CoreAttributesNameProperty].PropertyValue =
                     sourcePropertyContainer[CoreAttributesNameProperty].PropertyValue;
               }
               foreach (string propName in sourcePropertyContainer.Properties)
               {
                  if (targetPropertyContainer[propName] != null && sourcePropertyContainer[propName] != null)
                  {
                     // Properties whose name contains the ICoreAttributes full name are skipped,
                     // so of those only the name above is copied.
                     if (!propName.Contains(typeof(ICoreAttributes).FullName))
                     {
                        if (targetPropertyContainer[propName].PropertyValue !=
                           sourcePropertyContainer[propName].PropertyValue)
                        {
                           targetPropertyContainer[propName].PropertyValue =
                              sourcePropertyContainer[propName].PropertyValue;
                        }
                     }
                  }
                  else
                  {
                     success = false;
                  }
               }
            }
         }
         return success;
      }

      #endregion
   }
}
