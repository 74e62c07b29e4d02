namespace BraraRia.N_CONTROL { }
