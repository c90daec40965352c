Ending 27
end()
