/*
 * While enabled, answers each presence-update event from the presence service by re-initializing
 * the upload and then starting a new upload of the stored presence id for the user the event
 * names.
 */
using UnityEngine;
using NetPresence;

public class PresenceController : PresenceControllerBase{
    void OnEnable()
    {
		NetPresence.ServiceController.OnUpdatePresence += OnUpdatePresence;
    }
    void OnDisable()
    {
		NetPresence.ServiceController.OnUpdatePresence -= OnUpdatePresence;
    }
    
    void OnUpdatePresence( object sender, NetPresenceResultEventArgs e ){
		InitUploadPresence();

		StartUploadPresence( e.UserIndex, m_presenceId );
    }
}
