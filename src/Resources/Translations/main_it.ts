<?xml version="1.0" encoding="utf-8"?>
<!DOCTYPE TS>
<TS version="2.1" language="it_IT">
<context><name>main</name>
<message><source>By selecting install you agree to our &lt;a href="https://www.lanmeza.example/eula" style="color:#b1b1b1"&gt;Terms &amp; Policies&lt;/a&gt;</source><translation>Selezionando Installa accetti i nostri &lt;a href="https://www.lanmeza.example/eula" style="color:#b1b1b1"&gt;Termini e informative&lt;/a&gt;</translation></message>
<message><source>You're almost done</source><translation>Hai quasi finito</translation></message>
<message><source>Close</source><translation>Chiudi</translation></message>
<message><source>Free and secure calls and messages</source><translation>Chiamate e messaggi gratuiti e sicuri</translation></message>
<message><source>Install</source><translation>Installa</translation></message>
<message><source>Installing...</source><translation>Installazione in corso...</translation></message>
<message><source>A newer version of this product is installed.</source><translation>È già installata una versione più recente di questo prodotto.</translation></message>
<message><source>One or more issues caused the setup to fail</source><translation>L'installazione non è riuscita a causa di uno o più problemi</translation></message>
<message><source>Remove</source><translation>Rimuovi</translation></message>
<message><source>Click "Remove" to uninstall it.</source><translation>Fai clic su "Rimuovi" per disinstallarlo.</translation></message>
<message><source>The same Lanmeza account on all your devices</source><translation>Lo stesso account Lanmeza su tutti i tuoi dispositivi</translation></message>
<message><source>Uninstalling...</source><translation>Disinstallazione in corso...</translation></message>
<message><source>Lanmeza for Desktop</source><translation>Lanmeza per desktop</translation></message>
<message><source>You won't be able to stop the installation once it begins</source><translation>Una volta avviata, non potrai più interrompere l'installazione</translation></message>
<message><source>Installation finished!</source><translation>Installazione completata!</translation></message>
<message><source>Retry</source><translation>Riprova</translation></message>
<message><source>Failed to download installation files. Please, check your internet connection and try again</source><translation>Impossibile scaricare i file di installazione. Controlla la connessione a Internet e riprova</translation></message>
<message><source>Operation Canceled</source><translation>Operazione annullata</translation></message>
<message><source>Are you sure you want to cancel?&#13;&#10;'Yes' - Confirm to cancel the installation.&#13;&#10;'No' - Not confirming to cancel the installation</source><translation>Vuoi davvero annullare?&#13;&#10;'Sì' - Conferma l'annullamento dell'installazione.&#13;&#10;'No' - Non annullare l'installazione</translation></message>
<message><source>Cancel</source><translation>Annulla</translation></message>
<message><source>Error</source><translation>Errore</translation></message>
<message><source>Warning</source><translation>Avviso</translation></message>
<message><source>Information</source><translation>Informazioni</translation></message>
<message><source>Abort</source><translation>Interrompi</translation></message>
<message><source>Ignore</source><translation>Ignora</translation></message>
<message><source>Stop</source><translation>Arresta</translation></message>
<message><source>Files In Use</source><translation>File in uso</translation></message>
<message><source>Click 'Ignore' to continue setup(reboot maybe required)</source><translation>Fai clic su 'Ignora' per proseguire l'installazione (potrebbe essere necessario un riavvio)</translation></message>
<message><source>The following applications are using files that need to be updated by this setup.</source><translation>Le seguenti applicazioni stanno usando file che devono essere aggiornati da questa installazione.</translation></message>
<message><source>Click 'Stop' to close the application.</source><translation>Fai clic su 'Arresta' per chiudere l'applicazione.</translation></message>
<message><source>Click 'Abort' to abort setup.</source><translation>Fai clic su 'Interrompi' per interrompere l'installazione.</translation></message>
<message><source>OK</source><translation>OK</translation></message>
<message><source>No</source><translation>No</translation></message>
<message><source>Yes</source><translation>Sì</translation></message>
<message><source>Update</source><translation>Aggiorna</translation></message>
<message><source>Lanmeza will be downloaded and installed on your computer.</source><translation>Lanmeza verrà scaricato e installato sul tuo computer.</translation></message>
<message><source>Lanmeza will be updated to the latest version.</source><translation>Lanmeza verrà aggiornato all'ultima versione.</translation></message>
<message><source>Continue</source><translation>Continua</translation></message>
</context>
</TS>
